/*
 * Builds a workflow validation constraint that passes when an activity in a set chosen by a
 * subclass matches one of the listed types. The set is a parent chain or child subtree, and a
 * notOperator flag inverts the result. GetConstraint loops over that set and marks a match through
 * IsAssignableFrom. In inverted mode IsAssignableFrom throws ArgumentException on a match, and the
 * surrounding TryCatch turns that into a failure. Subclasses supply the activities to inspect and
 * the error message.
 */
using System;
using System.Activities;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Activities.Statements;

namespace WFExtended.Framework.Constraints
{
    /// <summary>
    /// Gather necessary implementation to be able to check if an activity contains other activity type
    /// or tests if an Activity is include in another activity
    /// 
    ///warning using an activity not-inherithable will check subtypes,
    ///example BeInsideConstraint(typeof(MyActivity)) will be triggerd by any MyActivity<T> 
    /// </summary>
    /// <typeparam name="A"></typeparam>
    public abstract class AActivityTypesConstraint<A> : AConstraint<A> where A : Activity
    {
        /// <summary>
        /// the set of activity type expected in paretn or children
        /// </summary>
        protected List<Type> _activityTypes;

        /// <summary>
        /// if NotOperator is true then the constraint logic is reversed 
        /// </summary>
        private bool _notOperator;


        /// <summary>
        /// constructor for AActivityTypesConstraint
        /// </summary>
        /// <param name="isWarning"></param>
        /// <param name="notOperator"></param>
        /// <param name="propertyName"></param>
        /// <param name="activityTypes"></param>
        public AActivityTypesConstraint(bool isWarning, bool notOperator, string propertyName, params Type[] activityTypes)
            : base(isWarning,propertyName)
        {
            // Copies the given types into a list, so later changes to the caller's array do not
            // change the check.
            _activityTypes = activityTypes.ToList();
            _notOperator = notOperator;
        }

        /// <summary>
        /// retrieve the diencted list of activity to analyse
        /// </summary>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        public abstract Activity<IEnumerable<Activity>> GetActivitiesToValidate(DelegateInArgument<ValidationContext> validationContext);

        /// <summary>
        /// build the WF constraint
        /// </summary>
        /// <returns></returns>
        public override Constraint<A> GetConstraint()
        {
            var activity = new DelegateInArgument<A>();
            var activityToValidate = new DelegateInArgument<Activity>();
            var validationContext = new DelegateInArgument<ValidationContext>();
            // Starts false, so an empty activity set or an empty type list fails the assertion
            // unless the logic is inverted.
            var constraintFind = new Variable<bool>();
            var constraintFlipped = new Variable<bool>();

            return new Constraint<A>
            {
                Body = new ActivityAction<A, ValidationContext>()
                {
                    Argument1 = activity,
                    Argument2 = validationContext,
                    Handler = new Sequence()
                    {
                        Variables = { constraintFind,constraintFlipped },
                        Activities =
                        {
                            new Assign<bool>()
                            {
                                // The flag's value is captured when the constraint is built, not
                                // when it runs.
                                To = constraintFlipped,
                                Value = _notOperator
                            },
                            //validation
                            new TryCatch()
                            {
                                Try = new Sequence()
                                {
                                    Activities =
                                    {
                                        new ForEach<Activity>
                                        {
                                            // Every activity from the subclass is tested, and any
                                            // one match is enough to set constraintFind.
                                            Values =GetActivitiesToValidate(validationContext),
                                            Body = new ActivityAction<Activity>()
                                            {
                                                Argument = activityToValidate,
                                                Handler = new If()
                                                {
                                                   Condition = new InArgument<bool>(env =>
                                                   IsAssignableFrom(_activityTypes,activityToValidate.Get(env).GetType())),
                                                   Then = new Sequence()
                                                   {
                                                       Activities = 
                                                       {
                                                           new Assign<bool>(){To=constraintFind , Value = true}
                                                       }
                                                   }
                                                }
                                            }
                                        },
                                        new If()
                                        {
                                           Condition= constraintFlipped,
                                           Then =  new Assign<bool>(){To=constraintFind ,Value = true}
                                        }
                                    }
                                },
                                Catches =
                                {
                                    new Catch<ArgumentException>()
                                    {
                                        // Any ArgumentException raised inside the try, including
                                        // the inverted-mode match signal, marks the constraint as
                                        // failed.
                                        Action = new ActivityAction<ArgumentException>()
                                        {
                                            Handler = new Assign<bool>(){To=constraintFind ,Value = false}
                                        }
                                    }
                                }
                            },
                            new AssertValidation()
                            {
                                Assertion = constraintFind,
                                IsWarning=IsWarning,
                                Message =ErrorMessage,
                                PropertyName=PropertyName
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Read once when GetConstraint builds the AssertValidation, so the message is fixed at
        /// that point.
        /// </summary>
        public abstract string ErrorMessage { get; }

        /// <summary>
        /// Returns true on the first type that matches in normal mode, throws ArgumentException on
        /// the first match in inverted mode, and otherwise returns false.
        /// </summary>
        private bool IsAssignableFrom(List<Type> typestoBeValidate, Type activityType)
        {
            bool ok = false;
            foreach (var typeToValidate in typestoBeValidate)
            {
                if (typeToValidate.IsGenericType && activityType.IsGenericType)
                {
                    try
                    {
                        // An open generic such as MyActivity<> is closed with the activity's own
                        // type arguments first. For MyActivity<int>, MakeGenericType gives
                        // MyActivity<int>, which is assignable, so the type matches.
                        if (typeToValidate.GetGenericArguments()[0].IsGenericParameter)
                            ok = (typeToValidate.MakeGenericType(activityType.GetGenericArguments()).IsAssignableFrom(activityType));
                        else
                            ok=(typeToValidate.IsAssignableFrom(activityType));
                    }
                    catch
                    {

                    }
                }
                else if (typeToValidate.IsAssignableFrom(activityType))
                    ok = true;
              
                // Because a match returns or throws straight away, ok is still false whenever the
                // loop moves on to the next type.
                if (ok && !_notOperator)
                    return ok;
                else if(ok && _notOperator)
                    throw new ArgumentException();
            }
            
            // Reached only when no type matched, so the result is false here.
            return ok;
        }
    }
}
