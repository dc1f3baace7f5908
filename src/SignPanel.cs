/*
 * Sign-in calendar that lays out eight consecutive days from the page containing today's slot. The
 * OK and close buttons appear only once today is signed, both when the panel opens and after a
 * sign-success event.
 */
using System.Collections.Generic;
using UnityEngine;
using MenuSystem;
using BrataRen.Framework.Services;

public class SignPanel : Menu
{
    public List<SignItem> m_items = new List<SignItem>();
    public GameObject btn_ok;
    public GameObject btn_close;

    internal override void Present(System.Action onComplete)
    {
        if (onComplete != null)
        {
            onComplete();
        }
    }

    void Awake()
    {
        yunCore.EventDispatcher.AddListener(yunCore.EventName.EV_SignSuccess, EV_SignSuccess);
    }

    void OnDestroy()
    {
        yunCore.EventDispatcher.RemoveListener(yunCore.EventName.EV_SignSuccess, EV_SignSuccess);
    }

    void EV_SignSuccess()
    {
        bool _canSign = GameManager.Instance.CanSign();
        btn_ok.SetActive(!_canSign);
        btn_close.SetActive(!_canSign);
    }

    internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();
        int _signTimes = GameManager.Instance.SignTimes;
        if (GameManager.Instance.CanSign())
        {

        }
        else
        {
            // Once signed, SignTimes already counts today, so stepping back makes today's slot the
            // last signed day.
            _signTimes--;
        }
        // Rounds down to a multiple of 8; e.g. 9 sign-ins with today still open gives today at 9
        // and a page of days 8 to 15.
        int _index = _signTimes / 8 * 8;
        // Requires at least eight items in m_items.
        for (int i = 0; i < 8; i++)
        {
            m_items[i].SetDayIndex(_index + i, _signTimes);
        }

        bool _canSign = GameManager.Instance.CanSign();
        btn_ok.SetActive(!_canSign);
        btn_close.SetActive(!_canSign);
    }

    public void OnCloseClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        _menuManager.Pop();
    }
}
