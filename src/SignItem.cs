/*
 * Shows one day of the sign-in rewards with its reward icon and amount, marks days already
 * claimed, and animates and performs today's sign-in when it is still open.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Bounzy;

public class SignItem:RTBase
{
    public TextMeshProUGUI txt_num;
    public GameObject m_light;
    public UIBaseItem m_right;
    public Image m_icon;

    public void SetDayIndex(int index, int todayIndex)
    {
        table_sign.Data _d = table_sign.GetDataByDay(index);
        m_icon.sprite = GameResource.Instance.GetSprite(_d.m_type);
        txt_num.text = _d.m_num.ToString();
        // Resets every indicator first so a reused item drops the state of its previous day.
        m_light.SetActive(false);
        m_right.gameObject.SetActive(false);
        txt_num.gameObject.SetActive(true);
        // Past days, and today once signed, show the light and check mark instead of the amount;
        // future days keep only the amount.
        if (index < todayIndex || (index == todayIndex && !GameManager.Instance.CanSign()))
        {
            m_light.SetActive(true);
            m_right.gameObject.SetActive(true);
            txt_num.gameObject.SetActive(false);
        }
        else if (index == todayIndex && GameManager.Instance.CanSign())
        {
            m_right.gameObject.SetActive(true);
            m_right.removeAllAction();
            // The check mark starts at double size, waits 0.5 s, then shrinks to normal over 0.5
            // s.
            m_right.RT.localScale = Vector2.one * 2;
            AcQueue _ac = new AcQueue();
            _ac.addAction(new AcDelayTime(0.5f));
            _ac.addAction(new AcScaleTo(0.5f, 1f, 1f, 1f));
            // Signing happens when the animation ends, so showing today's open slot claims it.
            _ac.addAction(new AcCallFuncOAction((GameObject _o) =>
            {
                txt_num.gameObject.SetActive(false);
                m_light.gameObject.SetActive(true);
                GameManager.Instance.Sign();
            }));
            m_right.runAction(_ac);
        }
    }
}
