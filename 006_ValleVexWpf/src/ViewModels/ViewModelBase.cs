using System;
using System.Linq;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using ValleVex.Utils;

namespace ValleVex.Wpf.ViewModels
{
    /// <summary>
    /// ViewModel base class that provides helpers for firing PropertyChanged events.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Fires when a property of this model changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call this to fire PropertyChanged for a property that exists on this viewmodel.
        /// </summary>
        /// <remarks>
        /// <para>Use this method instead of 'magic strings'.</para>
        /// <para>This method is expression-syntax specific that allows properties to be
        /// refactored.  It passes the property as an expression, so no magic strings are required!
        /// </para>
        /// </remarks>
        /// <typeparam name="TViewModel">ViewModel for the property that was changed</typeparam>
        /// <typeparam name="TValue">Type of the property</typeparam>
        /// <param name="expression">Expression selecting the property</param>
        protected void FirePropertyChanged<TViewModel, TValue>(Expression<Func<TViewModel, TValue>> expression)
        {
            //We want to pass the TViewModel, but for the expression, not for the PropertyChanged
            //
            //Rather than making a whole new PropertyChanged for the subclasses, we're going
            //to pull out the real property we want to set and pass it back in the the private method
            //below and let it handle it without knowing about the subclass.
            FirePropertyChanged<TViewModel>(expression);
        }

        /// <summary>
        /// Called from the generic FirePropertyChanged, this method resolves the correct
        /// property name, and then passes it to the normal FirePropertyChanged
        /// </summary>
        private void FirePropertyChanged<T>(Expression expression)
        {
            // T is TViewModel when called from the public overload, but the property's value type
            // when called from Set.
            string propertyName = PropertyHelper<T>.GetPropertyName(expression);
            FirePropertyChanged(propertyName);
        }

        /// <summary>
        /// Call this to fire PropertyChanged for a property that exists on this viewmodel.
        ///  Takes the name of the property to fire.
        /// </summary>
        /// <remarks>This method is not "safe" in that it makes no attempt to verify the property name or type.
        /// you should use the more refactored version if you can</remarks>
        protected virtual void FirePropertyChanged(string propertyName)
        {
            // Runs on every raise, even with no subscribers, and is not given the property name.
            OnPropertyChanged();

            // Copy to a local so a subscriber removed between the null check and the call cannot
            // cause a null invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Fires all properties
        /// </summary>
        /// <remarks>Properties with getters/setters should be fine to fire,
        /// but we want to specify the method is slow as some might have weird accessor
        /// code that could screw it up</remarks>
        public void FireAllPropertiesChanged()
        {
            // GetProperties covers public instance and static properties of the runtime type,
            // inherited ones included; each one raises its own event and its own
            // OnPropertyChanged.
            foreach (PropertyInfo p in this.GetType().GetProperties())
            {
                FirePropertyChanged(p.Name);
            }
        }

        /// <summary>
        /// Called before PropertyChanged is raised
        /// </summary>
        protected virtual void OnPropertyChanged()
        {
        }

        /// <summary>
        /// Sets the given value to the given property, and automatically fires its PropertyChanged
        /// if the value actually changes.  Idea is to avoid a bunch of if-check-equals in functions.
        /// </summary>
        /// <remarks>
        /// <para>Tests for equality between the getter and the value that was passed in, and only
        /// fires PropertyChanged if the value is different from what we have</para>
        /// </remarks>
        /// <typeparam name="T">Generic type so we can get value to be the right type</typeparam>
        /// <param name="getter">Getter for the property</param>
        /// <param name="setter">The setter for the property we are setting</param>
        /// <param name="value">Value it should be set to</param>
        protected void Set<T>(T value, Expression<Func<T>> getter, Action<T> setter)
        {
            // Uses an empty hook and compares against the current value first.
            Set(value, getter, setter, v => { }, SetCondition.NotEqual);
        }

        /// <summary>
        /// Sets the given value to the given property, calls an action, and automatically fires its PropertyChanged
        /// if the value actually changes.  Idea is to avoid a bunch of if-check-equals in functions.
        /// </summary>
        /// <remarks>
        /// <para>Tests for equality between the getter and the value that was passed in, and only
        /// fires PropertyChanged if the value is different from what we have</para>
        /// </remarks>
        /// <typeparam name="T">Generic type so we can get value to be the right type</typeparam>
        /// <param name="getter">Getter for the property</param>
        /// <param name="setter">The setter for the property we are setting</param>
        /// <param name="value">Value it should be set to</param>
        /// <param name="onValueChanged">Action that runs if the value is changed</param>
        protected void Set<T>(T value, Expression<Func<T>> getter, Action<T> setter, Action<T> onValueChanged, SetCondition setCondition = SetCondition.NotEqual)
        {
            // Any other SetCondition skips the comparison, so the setter, the hook and
            // PropertyChanged run even when the value is unchanged.
            if (setCondition == SetCondition.NotEqual)
            {
                // The getter expression is compiled again on every call, only to read the current
                // value.
                var oldValue = getter.Compile().Invoke();
                // Static object.Equals treats two nulls as equal, so setting null over null
                // changes nothing and fires nothing.
                if (Equals(oldValue, value))
                    return;
            }
            
            setter(value);
            if (_shouldCallValidChanged)
            {
                onValueChanged?.Invoke(value);
            }
            // Fired last, so handlers see the new value and anything the hook changed.
            FirePropertyChanged<T>(getter);
        }

        private bool _shouldCallValidChanged = true;

        public void SetForGui(Action func)
        {
            // While func runs, Set still assigns and raises PropertyChanged, but the
            // onValueChanged hook is skipped. The flag is reset to true afterwards, not restored
            // to its earlier value.
            _shouldCallValidChanged = false;
            func();
            _shouldCallValidChanged = true;
        }
    }
}
