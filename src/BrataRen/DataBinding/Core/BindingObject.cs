/*
 * Links one dotted path in a Context to local listeners. Init subscribes to the context's node and
 * caches its current value. Each change from the node updates that cache and is forwarded to the
 * registered listeners, and the GetValue methods convert the cache on request. Init must run
 * before SetPath or SetContext, because both first unsubscribe from the current context.
 */
using System;
using UnityEngine;

namespace BrataRen.DataBinding.Core
{
    public class BindingObject
    {
        public string path;
        public bool isInited { get; private set; }

        private Action<object> OnValueChangedEvent;
        
        Context targetContext;

        private object value;

        public void Init(string path, Context context)
        {
            this.path = path;
            targetContext = context;
            // RegisterListener hands back the node's current value, so the cache is correct before
            // any change arrives.
            value = targetContext.RegisterListener(path, OnValueChanged);
            this.isInited = true;
        }
        
        public void SetPath(string path)
        {
            targetContext.DeregisterListener(this.path, OnValueChanged);
            this.path = path;
            value = targetContext.RegisterListener(this.path, OnValueChanged);
        }

        public void SetContext(Context context)
        {
            targetContext.DeregisterListener(path, OnValueChanged);
            targetContext = context;
            value = targetContext.RegisterListener(path, OnValueChanged);
        }

        public T GetValue<T>()
        {
            try
            {
                if (value == null)
                {
                    return default(T);
                }
                
                object converted = GetValue(typeof(T));
                if (converted == null && default(T) != null)
                {
                    throw new InvalidCastException();
                }
                return (T) converted;
            }
            catch (InvalidCastException)
            {
                throw new InvalidCastException(
                    string.Format("Can't cast value '{0}' of binding '{1}' to type '{2}'", value, path, typeof(T)));
            }
        }

        public object GetValue(Type type)
        {
            if (value == null)
            {
                // A missing value yields the type's default, e.g. 0 for int and null for reference
                // types.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            try
            {
                // Convert.ChangeType handles conversions such as int 3 to string "3". A failure is
                // logged and gives null.
                return Convert.ChangeType(value, type);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return null;
            }
        }



        protected void OnValueChanged(object value)
        {
            this.value = value;
            if (OnValueChangedEvent != null)
            {
                this.OnValueChangedEvent(value);
            }
        }

        /// <summary>
        /// Right after subscribing, the whole event fires with the cached value, so every listener
        /// already attached, not only the new one, receives it again.
        /// </summary>
        public void RegisterValueChangedListener(Action<object> onValueChanged)
        {
            this.OnValueChangedEvent += onValueChanged;
            if (OnValueChangedEvent != null)
            {
                this.OnValueChangedEvent(value);
            }
        }

        public void DeregisterValueChangedListener(Action<object> onValueChanged)
        {
            this.OnValueChangedEvent -= onValueChanged;
        }
    }
}
