/*
 * Base MonoBehaviour that ties a UI object to one path in a Context. Awake finds the context,
 * first from a ComponentBinding above it and then from the nearest Context, and creates a
 * BindingObject on it. Changing ContextPath or ComponentContext rebinds that object and calls
 * OnRefreshComponent, which subclasses override to redraw.
 */
using BrataRen.DataBinding.Core;
using UnityEngine;

public class ComponentBinding : MonoBehaviour
{
    protected string origPath;
    public string path;
    public string ContextPath {
        get {
            return path;
        }
        // Null or empty paths are ignored, leaving the current binding as it is.
        set {
            if (!string.IsNullOrEmpty(value))
            {
                this.path = value;
                if (this.bindingObject != null)
                {
                    this.bindingObject.SetPath(this.path);
                }
                this.OnRefreshComponent();
            }
        }
    }

    protected Context context;

    protected BindingObject bindingObject;

    public Context ComponentContext {
        get {
            return context;
        }

        set {
            context = value;
            if (this.bindingObject != null)
            {
                this.bindingObject.SetContext(this.context);
            }
            else
            {
                SetupBinding();
            }
            this.OnRefreshComponent();
        }
    }
    public string OriginalPath {
        get {
            return origPath;
        }
    }
    
    protected ComponentBinding parentComponent;

    bool isInitialized;

    protected virtual void Awake()
    {
        ResolveContext();
        SetupBinding();
    }

    /// <summary>
    /// Captures path as origPath the first time only. Later calls return at once.
    /// </summary>
    public void Init()
    {
        if (isInitialized)
            return;

        origPath = path;

        isInitialized = true;
    }

    protected void SetupBinding()
    {
        if (context != null)
        {
            bindingObject = new BindingObject();
            bindingObject.Init(this.path, this.ComponentContext);
        }
    }

    protected virtual void Start()
    {
        
    }

    protected void ResolveContext()
    {
        if (ComponentContext != null)
        {
            return;
        }

        // GetComponentInParent also checks this GameObject, so it can find this component itself,
        // whose context is still null at this point. In that case the Context search below
        // applies.
        parentComponent = this.GetComponentInParent<ComponentBinding>();
        if (parentComponent)
        {
            context = parentComponent.context;
        }

        if (context == null)
        {
            context = this.GetComponentInParent<Context>();
        }
        
        // Trigger error if we couldn't find the context
        if (context == null)
        {
            Debug.LogWarning(string.Format("Error: Unable to find context object in item: {0} ", this.gameObject.name));
        }
    }
    
    protected virtual void OnRefreshComponent()
    {
    }
}
