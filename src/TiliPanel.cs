/*
 * Shows the current Tili count, a refill timer or a full marker, and a button to the Tili purchase
 * menu. Counts refresh on Tili change events with a short pulse, and the timer text on time change
 * events.
 */
using MenuSystem;
using System;
using BrataRen.Framework.Services;
using TMPro;
using UnityEngine;

public class TiliPanel : Menu
{
    public TextMeshProUGUI m_time;
    public TextMeshProUGUI m_tili;
    public GameObject m_full;
    public GameObject m_add;
    public UIBaseItem m_tiliUB;
    internal override void Present(Action onComplete)
    {
        onComplete();
    }

    void Awake()
    {
        // Subscribed for the object's whole lifetime, so updates arrive even while the panel is
        // inactive.
        yunCore.EventDispatcher.AddListener(yunCore.EventName.EV_TiliChange, EV_TiliChange);
        yunCore.EventDispatcher.AddListener(yunCore.EventName.EV_TiliTimeChange, EV_TiliTimeChange);
    }

    void OnDestroy()
    {
        yunCore.EventDispatcher.RemoveListener(yunCore.EventName.EV_TiliChange, EV_TiliChange);
        yunCore.EventDispatcher.RemoveListener(yunCore.EventName.EV_TiliTimeChange, EV_TiliTimeChange);
    }

    void Start()
    {
        // Fills the display once, since no change event may fire before the first frame.
        EV_TiliChange();
    }

    void EV_TiliChange()
    {
        int _tili = GameManager.Instance.GetTili();
        m_tili.text = _tili.ToString();
        bool _full = GameManager.Instance.IsTiliFull(); 
        m_time.gameObject.SetActive(!_full);
        m_full.gameObject.SetActive(_full);
        m_add.gameObject.SetActive(!_full);
        // Clears any running pulse so rapid changes restart it instead of stacking.
        m_tiliUB.removeAllAction();
        AcQueue _q = new AcQueue();
        // Grows to 1.5x over 0.15 s, then returns to normal size over 0.15 s.
        _q.addAction(new AcScaleTo(0.15f, 1.5f, 1.5f, 1f));
        _q.addAction(new AcScaleTo(0.15f, 1f, 1f, 1f));
        m_tiliUB.runAction(_q);
    }

    void EV_TiliTimeChange()
    {
        m_time.text = GameManager.Instance.TiliLeftAddTime();
    }

    public void OnAddClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        _menuManager.PresentMenu(MenuType.ByTili);
    }
}
