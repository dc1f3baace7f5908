/*
 * Easing curves that remap a time fraction p, normally 0 to 1, into eased progress; AcTimeAction
 * passes m_percent through ProcessPercent each frame when an ease is set. The enclosing
 * MonoBehaviour only groups the nested classes. BaseEase is the identity, and RateEase stores one
 * tuning value that each curve reads as exponent, period or overshoot.
 */
using UnityEngine;

public class AcEase : MonoBehaviour
{
    #region 算法列表

    private const float M_PI = 3.14159265358979323846f;
    private const float M_PI_2 = 1.57079632679489661923f;
    private const float M_PI_X_2 = 6.28318530717958647692f;

    public class BaseEase
    {
        public BaseEase()
        {

        }

        public virtual float ProcessPercent(float p)
        {
            return p;
        }
    }

    public class RateEase : BaseEase
    {
        protected float m_fRate = 2.0f;
        public RateEase(float rate)
        {
            this.m_fRate = rate;
        }
    }
    //! EaseIn
    public class EaseIn : RateEase
    {
        public EaseIn(float rate = 2.0f) : base(rate)
        {
        }

        /// <summary>
        /// The rate is the exponent: with 2, p 0.5 gives 0.25, so motion starts slow.
        /// </summary>
        public override float ProcessPercent(float p)
        {
            return Mathf.Pow(p, this.m_fRate);
        }
    };

    public class EaseOut : RateEase
    {
        public EaseOut(float rate = 2.0f) : base(rate)
        {
        }

        public override float ProcessPercent(float p)
        {
            // Inverse exponent: with rate 2, p 0.5 gives about 0.707, so motion starts fast.
            return Mathf.Pow(p, 1 / this.m_fRate);
        }
    };

    public class EaseInOut : RateEase
    {
        public EaseInOut(float rate = 2.0f) : base(rate)
        {
        }
        public override float ProcessPercent(float p)
        {
            // Doubles p so that each half uses its own curve: p 0.25 becomes 0.5 and gives 0.125,
            // and p 0.75 becomes 1.5 and gives 1 - 0.5*0.25 = 0.875.
            p *= 2;
            if (p < 1)
            {
                return 0.5f * Mathf.Pow(p, m_fRate);
            }
            return 1f - 0.5f * Mathf.Pow(2 - p, m_fRate);
        }
    };

    public class EaseInExpo : BaseEase
    {
        public EaseInExpo() 
        {
        }
        public override float ProcessPercent(float p)
        {
            // Returns exactly 0 at p 0; elsewhere it is 2^(10(p-1)) minus 0.001, so p 0.5 gives
            // about 0.030.
            return p == 0.0f ? 0.0f : Mathf.Pow(2, 10 * (p / 1.0f - 1)) - 1.0f * 0.001f;
        }
    };

    public class EaseOutExpo : BaseEase
    {
        public EaseOutExpo()
        {
        }
        public override float ProcessPercent(float p)
        {
            // p 1 is pinned to exactly 1 because 1 - 2^(-10p) only approaches it; p 0.5 gives
            // 0.96875.
            return (p == 1.0f) ? 1.0f : (-Mathf.Pow(2, -10 * (p) / 1.0f) + 1.0f);
        }
    };

    public class EaseInOutExpo : BaseEase
    {
        public EaseInOutExpo()
        {
        }
        public override float ProcessPercent(float p)
        {
            // After doubling, the first half rises as 2^(10(p-1))/2 and the second half approaches
            // 1 as 1 - 2^(-10(p-1))/2; both give 0.5 at the midpoint.
            p /= .5f;
            if (p < 1)
            {
                p = 0.5f * Mathf.Pow(2, 10 * (p - 1));
            }
            else
            {
                p = 0.5f * (-Mathf.Pow(2, -10 * (p - 1)) + 2);
            }
            return p;
        }
    };

    public class EaseInSine : BaseEase
    {
        public EaseInSine()
        {
        }
        public override float ProcessPercent(float p)
        {
            return -1 * Mathf.Cos(p * M_PI_2) + 1;
        }
    };

    public class EaseOutSine : BaseEase
    {
        public EaseOutSine()
        {
        }
        public override float ProcessPercent(float p)
        {
            return Mathf.Sin(p * M_PI_2);
        }
    };

    public class EaseInOutSine : BaseEase
    {
        public EaseInOutSine()
        {
        }
        public override float ProcessPercent(float p)
        {
            return -0.5f * (Mathf.Cos(M_PI * p) - 1);
        }
    };

    public class EaseInElastic : RateEase
    {
        public EaseInElastic(float rate = 0.3f) : base(rate)
        {

        }

        public override float ProcessPercent(float p)
        {
            if (p == 0.0f || p == 1.0f)
            {
                return p;
            }
            // The rate is the oscillation period and s is a quarter-period phase shift; the
            // endpoints are returned unchanged so the curve starts and ends exactly.
            float s = this.m_fRate / 4;
            // Shifting p to -1..0 makes the 2^(10p) envelope grow toward the end, so the wobble
            // around 0 is largest just before p 1.
            p--;
            return -Mathf.Pow(2, 10 * p) * Mathf.Sin((p - s) * M_PI_X_2 / this.m_fRate);
        }
    };

    public class EaseOutElastic : RateEase
    {
        public EaseOutElastic(float rate = 0.3f) : base(rate)
        {

        }
        public override float ProcessPercent(float p)
        {
            if (p == 0 || p == 1)
            {
                return p;
            }
            float s = this.m_fRate / 4;
            // The 2^(-10p) envelope decays instead, so values swing around 1, overshooting early
            // and settling near the end.
            return Mathf.Pow(2, -10 * p) * Mathf.Sin((p - s) * M_PI_X_2 / this.m_fRate) + 1;
        }
    };

    public class EaseInOutElastic : RateEase
    {
        public EaseInOutElastic(float rate = 0.3f) : base(rate)
        {
        }

        public override float ProcessPercent(float p)
        {
            if (p == 0 || p == 1)
            {
                return p;
            }

            p = p * 2;
            float s = this.m_fRate / 4f;

            // p now runs from -1 to 1: the negative half is the in-curve scaled by 0.5, and the
            // positive half is the out-curve scaled by 0.5 and lifted by 1.
            p = p - 1;
            if (p < 0)
            {
                return -0.5f * Mathf.Pow(2, 10f * p) * Mathf.Sin((p - s) * M_PI_X_2 / this.m_fRate);
            }
            else
            {
                return Mathf.Pow(2, -10f * p) * Mathf.Sin((p - s) * M_PI_X_2 / this.m_fRate) * 0.5f + 1;
            }
        }
    };

    public class EaseInBack : RateEase
    {
        public EaseInBack(float rate = 1.70158f) : base(rate)
        {
        }
        public override float ProcessPercent(float p)
        {
            // The rate sets the overshoot: with the default, p 0.5 gives about -0.088, pulling
            // back below 0 before reaching exactly 1 at p 1.
            return p * p * ((this.m_fRate + 1) * p - this.m_fRate);
        }
    };

    public class EaseOutBack : RateEase
    {
        public EaseOutBack(float rate = 1.70158f) : base(rate)
        {
        }

        public override float ProcessPercent(float p)
        {
            // Evaluated on p-1, so the curve is 0 at p 0, overshoots above 1 and returns to
            // exactly 1 at p 1.
            p = p - 1;
            return p * p * ((this.m_fRate + 1) * p +this.m_fRate) + 1;
        }
    };

    public class EaseInOutBack : RateEase
    {
        public EaseInOutBack(float rate = 2.5949094f) : base(rate)
        {
        }
        public override float ProcessPercent(float p)
        {
            // Each half is the back curve at half height: the first half pulls below 0, and the
            // second, on p-2, overshoots above 1 before ending at 1.
            p = p * 2;
            if (p < 1)
            {
                return (p * p * ((this.m_fRate + 1) * p - this.m_fRate)) / 2;
            }
            p -= 2;
            return p * p * ((this.m_fRate + 1) * p + this.m_fRate) / 2 + 1;
        }
    };

    #endregion
}
