/*
 * Wraps a Windows Forms DataObject and forwards each get and set call to it, passing any exception
 * to Diag. Failed reads return null, or false for the presence checks, and failed writes are
 * dropped, so callers never see an exception. Each constructor leaves a usable DataObject, because
 * when building one from the given data throws, an empty DataObject is used instead. Every method
 * is virtual, so a subclass can change how data is stored or looked up.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Galdero.Util 
{
	/// <summary>
	/// Basic DataObject wrapper (e.g. in case we want to become IDataObject someday)
	/// </summary>
	public class DataObjectHelper
	{
		//
		//	data
		//

		private DataObject			_obj;
		/// <summary>
		/// Read-only accessor for the wrapped object; the methods below use the field directly.
		/// </summary>
		private DataObject			Obj		{ get { return _obj; } }

		//
		//	ctor
		//

		public DataObjectHelper()
		{
			_obj		= new System.Windows.Forms.DataObject();
		}

		public DataObjectHelper(object data)
		{
			try	{
				_obj		= new System.Windows.Forms.DataObject(data);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				// Falls back to an empty object so later calls never dereference a null _obj; the
				// data that was passed in is lost.
				_obj		= new System.Windows.Forms.DataObject();
			}
		}

		public DataObjectHelper(string format, object data)
		{
			try	{
				_obj		= new System.Windows.Forms.DataObject(format, data);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				_obj		= new System.Windows.Forms.DataObject();
			}
		}

		//
		//	methods
		//

		public virtual object GetData(string format)
		{
			try	{
				return _obj.GetData(format);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		public virtual object GetData(System.Type format)
		{
			try	{
				return _obj.GetData(format);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// autoconvert is passed through to DataObject, which decides whether data stored in one
		/// format may be returned in a format it can convert to.
		/// </summary>
		public virtual object GetData(string format, bool autoconvert)
		{
			try	{
				return _obj.GetData(format, autoconvert);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		public virtual bool GetDataPresent(string format)
		{
			try	{
				return _obj.GetDataPresent(format);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return false;
			}
		}

		public virtual bool GetDataPresent(System.Type format)
		{
			try	{
				return _obj.GetDataPresent(format);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return false;
			}
		}

		public virtual bool GetDataPresent(string format, bool autoconvert)
		{
			try	{
				return _obj.GetDataPresent(format, autoconvert);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// Returns null, not an empty array, on failure, so callers must check before iterating.
		/// </summary>
		public virtual string[] GetFormats()
		{
			try	{
				return _obj.GetFormats();
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		public virtual string[] GetFormats(bool autoconvert)
		{
			try	{
				return _obj.GetFormats(autoconvert);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// In the single-argument form, DataObject derives the format from the runtime type of the
		/// data.
		/// </summary>
		public virtual void SetData(object data)
		{
			try	{
				_obj.SetData(data);
			} catch( System.Exception e ) {
				Diag.LogException(e);
			}
		}

		public virtual void SetData(string format, object data)
		{
			try	{
				_obj.SetData(format, data);
			} catch( System.Exception e ) {
				Diag.LogException(e);
			}
		}

		public virtual void SetData(System.Type format, object data)
		{
			try	{
				_obj.SetData(format, data);
			} catch( System.Exception e ) {
				Diag.LogException(e);
			}
		}

		public virtual void SetData(string format, bool autoconvert, object data)
		{
			try	{
				_obj.SetData(format, autoconvert, data);
			} catch( System.Exception e ) {
				Diag.LogException(e);
			}
		}
	}
}
