using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using ValleVex.Utils;
using ValleVex.Wpf.Validation.BusinessRules;

namespace ValleVex.Wpf.ViewModels
{
    /// <summary>
    /// View model that checks its properties against business rules and reports the errors through
    /// IDataErrorInfo, so bindings with ValidatesOnDataErrors show them.
    /// </summary>
    /// <typeparam name="TSelf">The deriving view model</typeparam>
    public abstract class ValidatingViewModelBase<TSelf> : ViewModelBase, IDataErrorInfo
        where TSelf : ValidatingViewModelBase<TSelf>
    {
        private readonly List<PropertyRule> _rules = new List<PropertyRule>();

        protected void AddValidationRule<TProp>(BusinessRule rule, Expression<Func<TSelf, TProp>> property)
        {
            var getter = property.Compile();
            _rules.Add(new PropertyRule(PropertyHelper<TSelf>.GetPropertyName(property), rule, self => getter(self)));
        }

        /// <summary>
        /// The first error of the named property, or null when all its rules pass.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return _rules.Where(r => r.PropertyName == columnName)
                    .Select(r => r.Rule.Validate(r.Getter((TSelf)this)))
                    .FirstOrDefault(error => error != null);
            }
        }

        /// <summary>
        /// The errors of all properties, one a line, or null when there are none.
        /// </summary>
        public string Error
        {
            get
            {
                var errors = _rules.Select(r => r.PropertyName).Distinct()
                    .Select(name => this[name])
                    .Where(error => error != null)
                    .ToList();
                return errors.Count == 0 ? null : string.Join(Environment.NewLine, errors);
            }
        }

        public bool IsValid => Error == null;

        /// <summary>
        /// Like Set with a change hook, and then runs onValidValueChanged if the property passes its
        /// rules with the new value.
        /// </summary>
        protected void Set<T>(T value, Expression<Func<T>> getter, Action<T> setter, Action<T> onValueChanged, Action<T> onValidValueChanged)
        {
            Set(value, getter, setter, v =>
            {
                onValueChanged?.Invoke(v);
                if (this[PropertyHelper<T>.GetPropertyName(getter)] == null)
                {
                    onValidValueChanged?.Invoke(v);
                }
            });
        }

        private class PropertyRule
        {
            public PropertyRule(string propertyName, BusinessRule rule, Func<TSelf, object> getter)
            {
                PropertyName = propertyName;
                Rule = rule;
                Getter = getter;
            }

            public string PropertyName { get; }
            public BusinessRule Rule { get; }
            public Func<TSelf, object> Getter { get; }
        }
    }
}
