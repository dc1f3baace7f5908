/*
 * Typed binding base. Awake caches the TComponent on the same GameObject and rebinds to the path.
 * Each value from the binding is converted to TData and passed to OnValueChanged, which subclasses
 * use to update the component. A string starting with '@' is treated as a resource link instead:
 * the text after the '@' goes to LoadResource, and the result is written back to the context.
 */
using UnityEngine;

public abstract class ComponentBinding<TComponent, TData> : ComponentBinding
{
    protected TComponent component;

    protected abstract void OnValueChanged(TData newValue);

    protected override void Awake()
    {
        base.Awake();
        component = GetComponent<TComponent>();
        // Re-assigning the path goes through the setter, which refreshes the component with the
        // current value. An empty path is skipped.
        ContextPath = path;
    }
    
    protected virtual TData LoadResource(string path)
    {
        return default(TData);
    }

    TData ProcessPointerPath(string path)
    {
        return LoadResource(path);
    }
    

    protected virtual void OnBindingValueChangedEvent(object newValue)
    {
        TData value;

        if (newValue is string)
        {
            string str = newValue as string;
            if (str.Length > 0 && str[0] ==  '@')
            {
                // Writing back changes the node, so its event fires again with the loaded object,
                // which then takes the TData branch below.
                this.context.SetValue(this.path, ProcessPointerPath(str.Substring(1)));
                Debug.Log(string.Format("Processing resource link string: {0} in Context", newValue));
                return;
            }
        }

        if (newValue is TData)
        {
            value = (TData)newValue;
        }
        else
        {
            value = this.bindingObject.GetValue<TData>();
        }

        OnValueChanged(value);
    }

    protected virtual void OnEnable()
    {
        if (bindingObject == null)
        {
            Debug.LogWarning("Warning: BindingObject is NULL in object: " + this.gameObject.name);
            SetupBinding();
        }

        if (bindingObject != null)
            bindingObject.RegisterValueChangedListener(OnBindingValueChangedEvent);
    }

    protected virtual void OnDisable()
    {
        if (bindingObject == null)
        {
            Debug.LogWarning("Warning: BindingObject is NULL in object: " + this.gameObject.name);
        }
        if (bindingObject != null)
            bindingObject.DeregisterValueChangedListener(OnBindingValueChangedEvent);
    }


    protected override void OnRefreshComponent()
    {
        if (bindingObject != null)
        {
            OnValueChanged(bindingObject.GetValue<TData>());
        }
    }
}
