namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    using System;

    /// <summary>
    /// TriState structure.
    /// </summary>
    public struct TriState
    {
       // States enum
       public enum States
       {
          /// <summary>
          /// The operators only test the sign of these values. Any positive value acts as TRUE and
          /// any negative value as FALSE, so keep UNKNOWN at zero.
          /// </summary>
          FALSE   = -1,
          UNKNOWN =  0,
          TRUE    =  1
       }

       /// <summary>
       /// A default TriState has m_State equal to zero, which is UNKNOWN, so an uninitialized value
       /// reads as UNKNOWN.
       /// </summary>
       private States m_State;

       // The private Constructor.
       // This makes sure we can't use uninitialized TriState.
       private TriState(States State)
       {
          this.m_State = State;
       }     

       // Constructor:
       // Any new value will be created from any
       // BOOL value we pass to the constructor
       private TriState(bool value)
       {
          // A bool never produces UNKNOWN.
          this.m_State = value ? States.TRUE : States.FALSE;
       }

       // The property provides the public function
       // to determine the state in the TriState structure
       public States State 
       {
           get 
           {
               return m_State;
           }
           set
           {
               m_State = value;
           }
       }

       public const States FALSE   = States.FALSE;
       public const States UNKNOWN = States.UNKNOWN;
       public const States TRUE    = States.TRUE;


       // This function tests if a TriState value is true.
       // More specifically it tests if it is greater than zero.
       public static bool operator true(TriState x)
       {
          // Together with operator false and &, this gives && its short-circuit. x && y returns x
          // without evaluating y only when x is FALSE. UNKNOWN && y still evaluates y.
          return Convert.ToInt32(x.m_State) > 0;
       }

       // The function tests if a TriState value is false
       // More specifically it tests if it is smaller than zero.
       public static bool operator false(TriState x)
       {
          // UNKNOWN is neither true nor false, so if (t) takes the else branch for UNKNOWN as well
          // as for FALSE.
          return Convert.ToInt32(x.m_State) < 0;
       }

       // This operator creates an inverted value
       // of any TriState value that is passed to it.
       public static TriState operator !(TriState x)
       {
          // Negation swaps TRUE and FALSE and leaves UNKNOWN as UNKNOWN.
          if (x.m_State == TriState.States.FALSE)
             return new TriState(TriState.States.TRUE);
          if (x.m_State == TriState.States.TRUE)
             return new TriState(TriState.States.FALSE);
          return new TriState(TriState.States.UNKNOWN);
       }

       // The inquality operator defines when two TriState values are equal.
       public static bool operator ==(TriState S1, TriState S2)
       {
           if ((S1 == null) && (S2 == null))
           {
               return true;
           }
           if ((S1 == null) || (S2 == null))
           {
               return false;
           }

           return (S1.Equals(S2));
       }

       // The inquality operator defines when two TriState values are different.
       public static bool operator !=(TriState S1, TriState S2)
       {
           if ((S1 == null) && (S2 == null))
           {
               return false;
           }
           if ((S1 == null) || (S2 == null))
           {
               return true;
           }

           return (!S1.Equals(S2));
       }

       // The & operator defines the logic operation AND on the TriState values. TRUE if both are TRUE.
       public static TriState operator &(TriState x, TriState y)
       {
          // Any FALSE decides the result. TRUE & UNKNOWN gives UNKNOWN, and FALSE & UNKNOWN gives
          // FALSE.
          if (Convert.ToInt32(x.m_State) > 0 && Convert.ToInt32(y.m_State) > 0 ) 
             return new TriState(TriState.States.TRUE);
          				
          if (Convert.ToInt32(x.m_State) < 0 || Convert.ToInt32(y.m_State) < 0)
             return new TriState(TriState.States.FALSE);
          
          return new TriState(TriState.States.UNKNOWN);
       }

        // The | operator defines the logic operation OR on the TriState values. TRUE if one is TRUE.
       public static TriState operator |(TriState x, TriState y)
       {
          // Any TRUE decides the result. TRUE | UNKNOWN gives TRUE, and FALSE | UNKNOWN gives
          // UNKNOWN.
          if (Convert.ToInt32(x.m_State) > 0 || Convert.ToInt32(y.m_State) > 0 ) 
             return new TriState(TriState.States.TRUE);
          				
          if (Convert.ToInt32(x.m_State) < 0 && Convert.ToInt32(y.m_State) < 0)
             return new TriState(TriState.States.FALSE);
          
          return new TriState(TriState.States.UNKNOWN);
       }

       // Implicit Cast operators that make it possible to simply write:
       // result = true; instead of result = new TriState(true);
       // the compiler automatically translates this to result = new TriState(true);
       public static implicit operator TriState(bool val)
       {
          return new TriState(val);
       }

       // Casting operator:
       // Casting is not done automatically by the compiler. 
       // For example if (A > B) this will not work! if A returns bool and B is TriState.
       // C# compiler is not designed to convert between bool hand TriState...
       // (A > B) will work if you use explicit casting ie (A > (bool)B)
       // (A > B) will not work if you use implicit casting ie (A > B)
       // Any time you want to compare a TriState value with a bool value use explicit casting!x
       public static explicit operator bool(TriState val)
       {
          // UNKNOWN converts to false, the same as FALSE, so the third state is lost in this cast.
          return Convert.ToInt32(val.m_State) > 0 ? true : false;
       }

       /// <summary>
       /// Implicit cast the states to TriState
       /// </summary>
       /// <param name="val"></param>
       /// <returns></returns>
       public static implicit operator TriState(States val)
       {
          // This lets the States constants be assigned directly, as in TriState t =
          // TriState.UNKNOWN.
          return new TriState(val);
       }

       public static implicit operator States(TriState val)
       {
          return val.m_State;
       }

       public void Reset()
       {
           this.m_State = States.UNKNOWN;
       }

       public override bool Equals(object obj)
       {
           // We initialize result to false
           bool result = false;

           // Only a boxed TriState can compare equal; a boxed States or bool with the same meaning
           // returns false.
           if( !(obj is TriState) ) return false;
           if( this.m_State == ((TriState)obj).m_State ) result = true;
     
           return (result);
       }

       public override int GetHashCode()
       {
          return base.GetHashCode ();
       }

       public override string ToString()
       {
          return m_State.ToString();
       }

    }

}
