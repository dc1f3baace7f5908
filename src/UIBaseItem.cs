/*
 * Gives UI components a shared base: cached RectTransform access, position and size setters, alpha
 * and color changes applied to child Graphics, and a per-frame list of AcAction objects. Unity's
 * Update runs the updateItem hook first and then steps every action, with m_update raised for the
 * whole pass. While that flag is up, runAction and stopAction queue their changes in side lists
 * instead of touching m_actions. updateActions applies those queued changes after its loop, so an
 * action can add or stop actions from inside its own update without altering the list being
 * iterated.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class UIBaseItem : MonoBehaviour
{
    public enum UIType { none, baseItem, image, label, complexLabel };
    public virtual UIType uiType { get { return UIType.baseItem; } }

    protected bool m_update = false;

    /// <summary>
    /// Looked up once on first access and cached, so setPosition and the size setters share one
    /// lookup.
    /// </summary>
    public RectTransform RT
    {
        get { 
            if (_rectTransform == null)
            {
                _rectTransform = gameObject.GetComponent<RectTransform>();
            }
            return _rectTransform; 
        }
    }

    private RectTransform _rectTransform;

    protected virtual void Awake()
    {
    }

    bool m_started = false;

    /// <summary>
    /// A later call to Start, once m_started is set, runs reStartItem instead of startItem.
    /// </summary>
    protected virtual void Start()
    {
        if (!m_started)
        {
            m_started = true;
            startItem();
        }
        else
        {
            reStartItem();
        }
    }

    /// <summary>
    /// Fills the m_graphics cache only when it is empty or reset is passed, so without reset,
    /// children added later are not reached by setColor.
    /// </summary>
    protected virtual void InitGraphic(bool reset = false)
    {
        if (reset || m_graphics == null)
        {
            m_graphics = gameObject.GetComponentsInChildren<Graphic>();
        }
    }

    protected virtual void startItem()
    {

    }

    protected virtual void reStartItem() { }

    public virtual void setVisible(bool b)
    {
        gameObject.SetActive(b);
    }

    public virtual bool isVisible() { return gameObject.activeSelf; }
    protected Graphic[] m_graphics;

    protected virtual void Update()
    {
        m_update = true;
        updateItem();
        updateActions();
        m_update = false;
    }

    public void setPosition(float x, float y)
    {
        RT.anchoredPosition = new Vector2(x, y);
    }
    public void setWidth(float w)
    {
        RT.sizeDelta = new Vector2(w, RT.rect.height);
    }
    public void setHeight(float h)
    {
        RT.sizeDelta = new Vector2(RT.rect.width, h);
    }
    public void setSize(float w, float h)
    {
        RT.sizeDelta = new Vector2(w, h);
    }

    protected virtual void updateItem()
    {

    }
    /// <summary>
    /// Reads the color alpha of the first Graphic found on this object or its children, and returns
    /// 1 when there is none.
    /// </summary>
    public virtual float getAlpha()
    {
        Graphic[] g = gameObject.GetComponentsInChildren<Graphic>();
        if (g.Length > 0)
        {
            return g[0].color.a;
        }
        return 1f;
    }
    /// <summary>
    /// Unlike setColor, looks the graphics up again on every call, and a duration of 0 applies the
    /// alpha at once.
    /// </summary>
    public virtual void setAlpha(float a)
    {
        Graphic[] g = gameObject.GetComponentsInChildren<Graphic>();
        for (int i = 0; i < g.Length; i++)
        {
            g[i].CrossFadeAlpha(a, 0, true);
        }

    }
    public virtual void setColor(Color c)
    {
        InitGraphic();
        for (int i = 0; i < m_graphics.Length; i++)
        {
            m_graphics[i].CrossFadeColor(c, 0, true, true);
        }
    }

    protected List<AcAction> m_actions = new List<AcAction>();
    protected List<AcAction> m_actionsDel = new List<AcAction>();
    protected List<AcAction> m_actionsAdd = new List<AcAction>();

    protected void updateActions()
    {
        foreach (var a in m_actions)
        {
            // Skips an action already queued for removal in this pass, such as one stopped by an
            // earlier action's update, so it does not run once more.
            if (!m_actionsDel.Contains(a))
            {
                a.update();
                if (a.finish())
                {
                    m_actionsDel.Add(a);
                }
            }
        }
        foreach (var d in m_actionsDel)
        {
            m_actions.Remove(d);
        }
        foreach (var p in m_actionsAdd)
        {
            m_actions.Add(p);
        }
        m_actionsDel.Clear();
        m_actionsAdd.Clear();
    }

    public bool runningAction(AcAction action = null)
    {
        if (action != null)
        {
            return m_actions.Contains(action);
        }
        else
        {
            return m_actions.Count > 0;
        }
    }

    public void runAction(AcAction action)
    {
        if (action != null)
        {
            action.runWidthTarget(gameObject);
            // Adding to m_actions while updateActions iterates it would throw, so an action added
            // mid-pass waits in m_actionsAdd, is appended after the loop and first runs next
            // frame.
            if (m_update)
            {
                m_actionsAdd.Add(action);
            }
            else
            {
                m_actions.Add(action);
            }
        }
    }

    public void stopAction(AcAction action)
    {
        if (action != null)
        {
            if (m_update)
            {
                m_actionsDel.Add(action);
            }
            else
            {
                m_actions.Remove(action);
            }
        }
    }

    public void removeAllAction()
    {
        if (m_update)
        {
            foreach (var a in m_actions)
            {
                stopAction(a);
            }
        }
        else
        {
            m_actions.Clear();
        }
    }

    public void setAllActionActivity(bool b)
    {
        foreach (var a in m_actions)
        {
            a.Active = b;
        }
    }

}
