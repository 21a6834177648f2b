namespace Galdero.Util
{
  using Galdero.Compress;
  using System;
  using System.Collections;
  using System.Text;

/// <summary>
/// Object to keep track of navagation steps, plus a current 
/// position, that make up that navigation step history.
/// 
/// NumStepsViewable is the number of steps in the history that 
/// you have an interest in.  You will likely want this to 
/// be about 5 or so.  This number is for limiting "back" and 
/// "forward" display history.  When you do a GetHistory for 
/// example, gets the last N where N = NumStepsViewable.  
/// 
/// To initialize, call Reset.  This will put the current position 
/// to a non-valid state.  Call PushStep to push a NavStep at each 
/// step of the navigation.  
/// </summary>
public class NavHistory
  {
  // Access to stored steps
  protected ArrayList Steps 
    {
    get 
      {
      if (_steps == null)
        {
        _steps = new ArrayList();
        }
      return (_steps);
      }
    }

  /// <summary>
  /// Reset the object to a new default state.
  /// </summary>
  public void Reset ()
    {
    try 
      {
      Steps.Clear();
      // -1 marks no current step; AtValidPosition is false until the first PushStep.
      _curpos = -1;
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      } // end catch
    } // end Reset

  // If positioned somewhere in the middle of the steps, 
  // nuke off the remainder at the current position, of the 
  // steps list so that forward navigation is no longer valid.
  // Example:  Page 1, 2, 3, 4, 5 with current position = 3 ("3").  
  // We will have 4 and 5 removed.
  protected void NukeForwardHistory ()
    {
    try 
      {
      // Without a valid position the whole history is dropped before the new step is added.
      if (AtValidPosition == false)
        {
        Reset();
        return;
        }
      // Is there any history to nuke?
      if (CurPos >= Steps.Count - 1)
        {
        return;
        }
      // There is forward nav history to nuke
      Steps.RemoveRange((CurPos + 1), (Steps.Count - CurPos - 1));
      } // end try 
    catch (Exception ex)
      {
      Diag.LogException(ex);
      } // end catch
    } // end NukeForwardHistory

  /// <summary>
  /// Push a navigation step.  This will be put on 
  /// top of the current navigation step, such that calls 
  /// to get "forward" navigation steps are invalidated.
  /// 
  /// Your step object should be a new one; that is, 
  /// designed to represent a new navigatin step.
  /// 
  /// Note that you COULD also push a step if you are
  /// at the first position in the step list; in other 
  /// words, you could have navigated "back" one step 
  /// in the navigation stack.  
  /// 
  /// In this case, pushing a step will put the new 
  /// step on top of the existing list.  So that all 
  /// items after the current position will be removed
  /// from the list.  In this case, i.e., the inbetween 
  /// scenario just mentioned, only one step would be 
  /// removed.
  /// </summary>
  /// <param name="step">And object that represents 
  /// one navigation step.</param>
  public void PushStep (NavStep step)
    {
    try
      {
      if (step == null)
        {
        return;
        }
      if (step.Display == null)
        {
        return;
        }

      // If the current step is about to be replaced by an equal search string, then do nothing
      if (CurStep != null && step.Display.Equals(CurStep.Display))
        {
        return;
        }
      // Remove "forward" navigation steps
      NukeForwardHistory();
      // Put on top of stack
      _curpos = Steps.Add(step);
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      } // end catch
    } // end PushStep

  // Determine the position, plus an offset, 
  // returning -1 if no such position exists.
  public int NextPos (int step)
    {
    try 
      {
      // Offsets beyond plus or minus NumStepsViewable are refused even when the list holds that
      // many steps.
      if (step > NumStepsViewable) {
        return (-1);
      }
      if (step < (NumStepsViewable * -1)) {
        return (-1);
      }
      // Example: CurPos 2, offset -3 gives -1, which is refused; offset 1 with three steps gives
      // 3, also refused.
      int p = step + CurPos;
      if (p < 0) {
        return (-1);
      }
      if (p >= Steps.Count) {
        return (-1);
      }
      return (p);
      } // end try 
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (-1);
      }
    } // end NextPos

  public void ResetLang ()
    {
    try
      {
      Reset();
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      } // end catch
    } // end ResetLang

  // Go to a relative step (forward if the step is > 0, back 
  // if it is less than 0).  There may be a limit to the 
  // number of steps you can take; and if you exceed that limit, 
  // null will be returned as if the position is invalid.
  public NavStep GoStep (int step)
    {
    try
      {
      // Offset 0 never moves and returns the current step, which may be null.
      if (step == 0) {
        return (CurStep);
      }
      int p = NextPos(step);
      if (p < 0) {
        return (null);
      }
      // The position only changes when the target is in range; a refused move leaves it where it
      // was.
      _curpos = p;
      return (CurStep);
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (null);
      }
    } // end GoStep

  /// <summary>
  /// Calling this is like clicking your mouse on the \ /
  /// picture to navigate "forward" one step at a time.  
  /// 
  /// You are limited to NumStepsViewable.  So if 
  /// NumStepsViewable = 5, then you can use this to 
  /// go from position 0 to position 5.
  /// 
  /// If the attempt to forward navigate is out-of-bounds, 
  /// null will be returned.
  /// </summary>
  public NavStep ForwardStep (int step)
    {
    return (GoStep(step));
    }

  /// <summary>
  /// Calling this is like clicking your mouse on the 
  /// / \ picture to navigate "backwards" one step at a time.  
  /// 
  /// You are limited to NumStepsViewable.  So if 
  /// NumStepsViewable = 5, then you can use this to 
  /// go from position 0 to position -5.
  /// 
  /// If the attempt to back navigate is out-of-bounds, 
  /// null will be returned.
  /// </summary>
  public NavStep BackStep (int step)
    {
    return (GoStep(-1 * step));
    }

  /// <summary>
  /// Shortcut for ForwardStep(1).
  /// </summary>
  /// <returns>Result of call to ForwardStep(1).</returns>
  public NavStep ForwardOneStep() 
      {
      return (ForwardStep(1));
      }

  /// <summary>
  /// Shortcut for BackStep(1).
  /// </summary>
  /// <returns>Result of call to BackStep(1).</returns>
  public NavStep BackOneStep()
      {
      return (BackStep(1));
      }

  /// <summary>
  /// Determine if we can step to an offset.<br/>
  /// Example:  you are on step 1.  There are three steps. 
  /// Calling this method, with a param of 1 will return 
  /// true (because you can go to step 2).  With a param of 2 
  /// will return false (since you can't go to step 3).
  /// </summary>
  /// <param name="offset">Offset to test.</param>
  public bool CanStep (int offset)
    {
    try 
      {
      int p = NextPos(offset);
      if (p < 0)
        {
        return (false);
        }
      return (true);
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (false);
      }
    } // end CanStep

  /// <summary>
  /// Determine if we can step forward one spot 
  /// (i.e., with a param of 1 to the call to CanStep).
  /// </summary>
  /// <returns>Result of call to CanStep(1).</returns>
  public bool CanStepForward () 
    {
    try 
      {
      int p = NextPos(1);
      if (p < 0)
        {
        return (false);
        }
      return (true);
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (false);
      }
    } // end CanStepForward

  /// <summary>
  /// Determine if we can step back one spot 
  /// (i.e., with a param of -1 to the call to CanStep).
  /// </summary>
  /// <returns>Result of call to CanStep(-1).</returns>
  public bool CanStepBack ()
    {
    try 
      {
      int p = NextPos(-1);
      if (p < 0)
        {
        return (false);
        }
      return (true);
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (false);
      }
    } // end CanStepBack

  /// <summary>
  /// Get the index pointing to the current step.
  /// </summary>
  public int CurPos
    {
    get { return (_curpos); }
    } // end property CurPos

  /// <summary>
  /// Get/Set the number of steps viewable.  Values less 
  /// than 1 are set to 1.
  /// </summary>
  public int NumStepsViewable
    {
    get { return (_num_steps_viewable); }
    set 
      {
      _num_steps_viewable = value;
      // Clamped to at least 1 so back and forward history always cover one step.
      if (_num_steps_viewable < 1)
        {
        _num_steps_viewable = 1;
        } // end if
      } // end set
    } // end property NumStepsViewable

  /// <summary>
  /// Get the current step in the step list.
  /// </summary>
  public NavStep CurStep {
    get 
      {
      try 
        {
        if (AtValidPosition == false)
          {
          return (null);
          }
        NavStep step = Steps[CurPos] as NavStep;
        return (step);
        } // end try 
      catch (Exception ex)
        {
        Diag.LogException(ex);
        return (null);
        }
      }
    } // end CurStep

  /// <summary>
  /// Get a flag if the current position is valid.
  /// </summary>
  public bool AtValidPosition
    {
    get 
      {
      try 
        {
        if (Steps.Count < 1)
          {
          return (false);
          }
        if (CurPos < 0)
          {
          return (false);
          }
        if (CurPos >= Steps.Count)
          {
          return (false);
          }
        return (true);
        } // end try 
      catch (Exception ex)
        {
        Diag.LogException(ex);
        return (false);
        }
      } // end get
    } // end property AtValidPosition

  // Get history for forward steps (if steps arg is greater than zero), 
  // or backward steps (if the steps arg is less than zero).  The 
  // maximum number of elements in the returned array should be 
  // abs(steps).
  //
  // The return value will never be null if steps != 0.  If there is 
  // no history available, there will be null entries in the array
  // list.
  //
  // An array will be returned from this call with the param-specified
  // number of steps.  That array will only be valid to return, however, 
  // if the current position is valid.  In which case the 
  // elements will be filled with null back or fwd step items depending on
  // the param -- there is no limit to the number of backsteps or 
  // forward steps you can get back.  Note that you can call 
  // AtValidPosition to determine if the current position is valid.
  //
  // "offsets" will also be returned from this call if the return 
  // value is not-null -- the elements of the offset array will 
  // reflect the offset in the navstep return value element that 
  // corresponds.  No attempt is made in this method to limit the 
  // return elements to "NumStepsViewable" in the class.
  //
  // NOTE:  if you exceed the upper boudary of the steps array, 
  // either because you called with steps=steps-that-exceed-boundry 
  // or because the step limit is greater than what is available, 
  // then you should expect to see null elements in the return 
  // array (value) as well as values 0 in the corresponding offset 
  // array.  Any first non null occurance after that in the return 
  // value array means ignore the rest of the return values.  Each 
  // element in the return array represents the step you have taken.
  protected NavStep[] GetHistory (int steps, out int[] offsets)
    {
    offsets = null;
    try 
      {
      // Some sanity
      if (steps == 0)
        {
        return (null);
        }
      // Are we in a valid position?
      if (AtValidPosition == false)
        {
        return (null);
        }

      // The arrays always have abs(steps) entries; slots outside the list stay null with offset 0.
      int n = Math.Abs(steps);
      offsets = new int[n];
      NavStep[] nls = new NavStep[n];

      int mul, np;
      if (steps > 0)
        {
        // Starts next to the current step and walks away from it, so element 0 is the nearest
        // neighbour.
        np = CurPos + 1;
        mul = 1;
        }
      else
        {
        np = CurPos - 1;
        mul = -1;
        } // if steps > 0
      int i = np;
      for (int j = 0; j < n; j++)
        {
        // Init
        offsets[j] = 0;
        nls[j] = null;
        // Put a valid entry in if possible
        if (i >= 0 && i < Steps.Count)
          {
          // Offset is relative to the current position, for example -1 for the step just behind
          // it, ready to pass to GoStep.
          offsets[j] = i - CurPos;
          nls[j] = Steps[i] as NavStep;
          }
        // Go to next
        i = i + mul;
        } // end for j
      // Good
      return (nls);
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (null);
      }
    } // end GetHistory

  // Convenience method for getting N previous steps
  public NavStep[] GetBackHistory (out int[] offsets)
    {
    offsets = null;
    try 
      {
      return (GetHistory((NumStepsViewable * -1), out offsets));
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (null);
      }
    } // end GetBackHistory

  // Convenience method for getting N forward steps
  public NavStep[] GetForwardHistory (out int[] offsets)
    {
    offsets = null;
    try 
      {
      return (GetHistory(NumStepsViewable, out offsets));
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return (null);
      }
    } // end GetFwdHistory
    
  protected ArrayList _steps = null;
  /// <summary>
  /// Starts at 0, not -1, but AtValidPosition still fails until a step exists because the list is
  /// empty.
  /// </summary>
  protected int _curpos = 0;
  protected int _num_steps_viewable = 5;

  /// <summary>
  /// Create a new empty and invalid object.
  /// </summary>
  public NavHistory()
    {
    }

  /// <summary>
  /// Output the current storage state (all the list steps, plus 
  /// the current position).
  /// </summary>
  /// <returns>String representation of this object.</returns>
  public override string ToString() 
    {
    try 
      {
      StringBuilder bldr = new StringBuilder();
      int i;
      NavStep s;
      for (i = 0; i < Steps.Count; i++)
        {
        s = Steps[i] as NavStep;
        // Throws on a null NavStep entry; the catch then makes ToString return an empty string.
        bldr.Append("[(" + i.ToString() + ") " + s.ToString() + "] ");
        } // end for i
      bldr.Append("CurPos: " + CurPos.ToString() + " Count: " + Steps.Count + " ");
      return (bldr.ToString());
      } // end try 
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return ("");
      }
    } // end ToString

  // Handy for log debug
  protected void Log (string preamble)
    {
    Diag.LogLine(preamble + ": " + ToString());
    }

  } // end class NavHistory
} // end namespace Util
