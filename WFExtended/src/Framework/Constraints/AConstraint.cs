using System.Activities;
using System.Activities.Presentation.Toolbox;
using System.Activities.Validation;

namespace WFExtended.Framework.Constraints
{
    /// <summary>
    /// base constraint for WF
    /// </summary>
    /// <typeparam name="A"></typeparam>
    public abstract class AConstraint<A> where A : Activity
    {
        /// <summary>
        /// isWarning turns a failed check into a warning instead of an error; propertyName names
        /// the property the message points at.
        /// </summary>
        public AConstraint(bool isWarning,string propertyName)
        {
            IsWarning = isWarning;
            PropertyName = propertyName;
        }
        /// <summary>
        /// true if the constrant broke the WF it will only display a warning not an error
        /// </summary>
        public bool IsWarning 
        {
            get;
            protected set;
        }
        /// <summary>
        /// the property targeted by the error for easier error diagnostic
        /// </summary>
        public string PropertyName 
        { 
            get; 
            protected set;
        }

        /// <summary>
        /// get the WF constraint
        /// </summary>
        /// <returns></returns>
        public abstract Constraint<A> GetConstraint();
    }
}
