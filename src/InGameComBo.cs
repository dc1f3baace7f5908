/*
 * Combo counter driven by yunCore events: EV_AddCombo adds one and shows the count, and
 * EV_RecoverCombo resets it to zero. From the second combo on, it shows the background and plays a
 * scale pulse on the number. Listeners are added in Awake and removed only in OnDestroy, so the
 * count keeps changing while the object is disabled.
 */
using UnityEngine;
using TMPro;
using yunCore;

public class InGameComBo : MonoBehaviour
{
    public TextMeshProUGUI m_num;
    public UIBaseItem m_bg;
    public UIBaseItem m_numUB;
    private int comboNum = 0;
    private void Awake()
    {
        EventDispatcher.AddListener(EventName.EV_AddCombo, EV_AddCombo);
        EventDispatcher.AddListener(EventName.EV_RecoverCombo, EV_RecoverCombo);
    }

    private void OnDestroy()
    {
        EventDispatcher.RemoveListener(EventName.EV_AddCombo, EV_AddCombo);
        EventDispatcher.RemoveListener(EventName.EV_RecoverCombo, EV_RecoverCombo);
    }

    private void EV_AddCombo()
    {
        comboNum++;
        m_num.text = comboNum.ToString();
        // The first combo only shows "1", with no background or pulse. Every later combo, such as
        // the third, shows its count and restarts the pulse.
        if (comboNum > 1)
        {
            m_bg.gameObject.SetActive(true);
            // Stops any running pulse and resets the scale to 1, so rapid combos always pulse from
            // normal size.
            m_numUB.removeAllAction();
            m_numUB.RT.localScale = Vector2.one;
            AcQueue ac = new AcQueue();
            // Scales the number up to 2.5 over 0.15 seconds, then back to 1 over another 0.15
            // seconds.
            ac.addAction(new AcScaleTo(0.15f, 2.5f, 2.5f, 1.0f));
            ac.addAction(new AcScaleTo(0.15f, 1f, 1f, 1.0f));
            ac.addAction(new AcCallFuncOAction((GameObject _b) => { }));
            m_numUB.runAction(ac);
        }
    }

    private void EV_RecoverCombo()
    {
        // Resets the count and label to zero and stops any running pulse, so the next EV_AddCombo
        // starts again from 1.
        comboNum = 0;
        m_num.text = "0";
        m_numUB.removeAllAction();
        m_bg.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Only the background is hidden on enable. The count itself is not reset.
        m_bg.gameObject.SetActive(false);
    }


}
