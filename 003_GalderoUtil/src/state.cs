namespace Galdero.Util
{
	public class State
	{
		public bool Dirty;

		private ulong Bits; // up to 64 boolean props, one per bit

		public ulong AsUlong
			{
			get { return Bits; }
			}


		public State()
			{
			Reset();
			}

		public void Reset()
			{
			Bits = (ulong) 0;
			Dirty = false;
			}

		public void Set(PropTests e, bool val)
			{
			Set((int) e, val);
			}

		public void Set(int e, bool val)
			{
			// Indices outside 0..63 are ignored on set and read as false on get, since a ulong
			// holds only 64 bits.
			if (e < 0 || e > 63)
				{ return; }

			// Early return if no change
			bool curval = Get(e);
			if (curval == val)
				{ return; }

			// Dirty is raised only on a real change and is cleared only by Reset.
			Dirty = true;

			// We support the inverse as well. Clear if val == false
			ulong val_bits = Bits;

			ulong flag_bit = (ulong) 1;
			flag_bit <<= e;

			if (val)
				{
				val_bits |= flag_bit;
				}
			else
				{
				// The inverted mask clears just this bit. For example, e=3 gives a mask of ~0x8.
				flag_bit = ~flag_bit;
				val_bits &= flag_bit;
				}

			Bits = val_bits;
			}

		public bool Get(PropTests e)
			{
			return Get((int) e);
			}

		public bool Get(int e)
			{
			if (e < 0 || e > 63)
				{ return false; }

			ulong val_bits = Bits;

			ulong flag_bit = (ulong) 1;
			flag_bit <<= e;

			bool retval;
			if ((val_bits & flag_bit) > (ulong) 0)
				{ retval = true; }
			else
				{ retval = false; }
			return retval;
			}

		} // end of State

	public class CachedState : State
	{
		public bool CachedResult = true;
		}

} // end of namespace Galdero.Util
