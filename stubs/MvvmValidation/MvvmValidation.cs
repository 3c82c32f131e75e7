// Stand-in for the MvvmValidation package: rules per target, validation results and the
// INotifyDataErrorInfo adapter, only the members this project calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace MvvmValidation
{
    public class RuleResult
    {
        public bool IsValid { get; private set; }
        public string Error { get; private set; }

        public static RuleResult Assert(bool condition, string errorMessage)
            => new RuleResult { IsValid = condition, Error = condition ? null : errorMessage };
    }

    public class ValidationError
    {
        public object Target { get; set; }
        public string ErrorText { get; set; }
    }

    public class ValidationResult
    {
        public ValidationResult(IList<ValidationError> errors)
        {
            ErrorList = errors;
        }

        public IList<ValidationError> ErrorList { get; private set; }
        public bool IsValid => ErrorList.Count == 0;
    }

    /// <summary>
    /// Runs the rules of each target in the order they were added, stopping at the first one that
    /// fails, so a rule never sees a value that an earlier rule of its target refused.
    /// </summary>
    public class ValidationHelper
    {
        private readonly List<KeyValuePair<string, Func<RuleResult>>> m_Rules = new List<KeyValuePair<string, Func<RuleResult>>>();
        private ValidationResult m_Result = new ValidationResult(new List<ValidationError>());

        internal event EventHandler ResultChanged;

        public void AddRule(Expression<Func<object>> target, Func<RuleResult> validateDelegate)
        {
            var body = target.Body is UnaryExpression unary ? unary.Operand : target.Body;
            m_Rules.Add(new KeyValuePair<string, Func<RuleResult>>(((MemberExpression)body).Member.Name, validateDelegate));
        }

        public ValidationResult ValidateAll()
        {
            var errors = new List<ValidationError>();
            foreach (var target in m_Rules.Select(r => r.Key).Distinct())
            {
                var failed = m_Rules.Where(r => r.Key == target).Select(r => r.Value()).FirstOrDefault(r => !r.IsValid);
                if (failed != null)
                    errors.Add(new ValidationError { Target = target, ErrorText = failed.Error });
            }
            m_Result = new ValidationResult(errors);
            ResultChanged?.Invoke(this, EventArgs.Empty);
            return m_Result;
        }

        /// <summary>The result of the latest validation; nothing is validated again.</summary>
        public ValidationResult GetResult() => m_Result;
    }

    public static class ValidationHelperExtensions
    {
        /// <summary>Fails on null, and on a string that is empty or white space.</summary>
        public static void AddRequiredRule(this ValidationHelper validator, Expression<Func<object>> propertyExpression, string errorMessage)
        {
            var getValue = propertyExpression.Compile();
            validator.AddRule(propertyExpression, () =>
            {
                var value = getValue();
                return RuleResult.Assert(value != null && !(value is string text && string.IsNullOrWhiteSpace(text)), errorMessage);
            });
        }
    }

    /// <summary>
    /// Exposes the helper's latest result as INotifyDataErrorInfo.
    /// </summary>
    public class NotifyDataErrorInfoAdapter : INotifyDataErrorInfo
    {
        private readonly ValidationHelper m_Validator;

        public NotifyDataErrorInfoAdapter(ValidationHelper validator)
        {
            m_Validator = validator;
            m_Validator.ResultChanged += (sender, e) => ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(string.Empty));
        }

        public bool HasErrors => !m_Validator.GetResult().IsValid;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public IEnumerable GetErrors(string propertyName)
            => m_Validator.GetResult().ErrorList.Where(e => string.IsNullOrEmpty(propertyName) || Equals(e.Target, propertyName)).Select(e => e.ErrorText).ToList();
    }
}
