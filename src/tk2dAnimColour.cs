/*
 * Colour tween for a tk2d sprite, built on the tk2dAnimation timing fields. Each step advances or
 * rewinds time, clamps it to the duration, eases each colour channel from the start colour to the
 * end colour, and applies the result. Loop handling then wraps, bounces or finishes. Animate runs
 * on frame updates and FixedAnimate on fixed steps, and m_FixedAnimate picks which one is active.
 * Pauses delay steps by counting down m_PauseTime.
 */
using UnityEngine;

public class tk2dAnimColour : tk2dAnimation
{
    #region Private Variables
    protected Color m_FromColour = Color.white;
    protected Color m_ToColour = Color.white;
    #endregion

    #region Overrides
    public override void CopyState(GameObject parent, tk2dAnimation other)
    {
        // State is copied only from an animation of the exact same runtime type.
        if (other.GetType() != this.GetType())
        {
            return;
        }
        
        base.CopyState(parent, other);

        tk2dAnimColour anim = (tk2dAnimColour)other;
        this.m_FromColour = anim.m_FromColour;
        this.m_ToColour = anim.m_ToColour;
        // The sprite's current colour is copied too, so the copy matches visually before its next
        // step.
        this.m_CachedSprite.color = anim.m_CachedSprite.color;
    }

    public override void Reset () 
    {
        base.Reset();
        m_FromColour = Color.white;
        m_ToColour = Color.white;

        // Arms the Start-triggered pause. If several exist, the last one in the list wins.
        foreach (tk2dPause pause in m_Pauses)
        {
            if (pause.triggerEvent == TriggerEvent.Start)
            {
                m_PauseTime = pause.pauseDuration;
            }
        }
    }

    public override void SetAnimationPercentage (float percentage)
    {
        base.SetAnimationPercentage (percentage);

        // Channels whose endpoints are equal skip easing. The others are eased at m_Time /
        // m_Duration, so halfway through a 2-second tween the fraction is 0.5.
        float newRed = m_FromColour.r == m_ToColour.r ? m_FromColour.r : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.r, m_ToColour.r, m_Time / m_Duration);
        float newGreen = m_FromColour.g == m_ToColour.g ? m_FromColour.g : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.g, m_ToColour.g, m_Time / m_Duration);
        float newBlue = m_FromColour.b == m_ToColour.b ? m_FromColour.b : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.b, m_ToColour.b, m_Time / m_Duration);
        float newAlpha = m_FromColour.a == m_ToColour.a ? m_FromColour.a : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.a, m_ToColour.a, m_Time / m_Duration);

        m_CachedSprite.color = new Color (newRed, newGreen, newBlue, newAlpha);
    }

    public override void Animate ()
    {
        // Only runs when the animation is enabled and not in fixed-step mode.
        if (m_Enabled == false || m_FixedAnimate)
        {
            return;
        }

        // While a pause is pending, each frame only counts it down, so time and colour stay
        // frozen.
        if (m_PauseTime > 0)
        {
            m_PauseTime -= Time.deltaTime;
            return;
        }

        base.Animate();
        // Time moves by one frame and is clamped to the 0 to duration range. For example, with a
        // duration of 2, a time of 1.9 and deltaTime 0.2, it lands exactly on 2, which the loop
        // checks below detect.
        m_Time = Mathf.Clamp(m_AnimateForward ? m_Time + Time.deltaTime : m_Time - Time.deltaTime, 0, m_Duration);

        float newRed = m_FromColour.r == m_ToColour.r ? m_FromColour.r : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.r, m_ToColour.r, m_Time / m_Duration);
        float newGreen = m_FromColour.g == m_ToColour.g ? m_FromColour.g : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.g, m_ToColour.g, m_Time / m_Duration);
        float newBlue = m_FromColour.b == m_ToColour.b ? m_FromColour.b : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.b, m_ToColour.b, m_Time / m_Duration);
        float newAlpha = m_FromColour.a == m_ToColour.a ? m_FromColour.a : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.a, m_ToColour.a, m_Time / m_Duration);

        m_CachedSprite.color = new Color (newRed, newGreen, newBlue, newAlpha);
        
        switch (m_LoopType)
        {
            case LoopType.Reset:
                // Reset also arms any Start pause; an OnLoop pause then replaces it. The endpoints
                // Reset returns to white are put back, so every loop tweens the same colours.
                if (m_Time == m_Duration)
                {
                    m_Time = 0;
                    OnLoop();
                    Color fromColour = m_FromColour, toColour = m_ToColour;
                    Reset ();
                    m_FromColour = fromColour;
                    m_ToColour = toColour;
                    
                    foreach (tk2dPause pause in m_Pauses)
                    {
                        if (pause.triggerEvent == TriggerEvent.OnLoop)
                        {
                            m_PauseTime = pause.pauseDuration;
                        }
                    }
                }
                break;
            case LoopType.Bounce:
                // Reverses at the end it was heading toward, so the next steps run the tween the
                // other way.
                if ((m_AnimateForward == true && m_Time == m_Duration) || (m_AnimateForward == false && m_Time == 0))
                {
                    m_AnimateForward = !m_AnimateForward;
                    OnLoop();

                    foreach (tk2dPause pause in m_Pauses)
                    {
                        if (pause.triggerEvent == TriggerEvent.OnLoop)
                        {
                            m_PauseTime = pause.pauseDuration;
                        }
                    }
                }
                break;
            default:
                // Non-looping types stop at the end and report completion once.
                if (m_Time == m_Duration)
                {
                    m_Enabled = false;
                    OnComplete();
                }
                break;
        }

        // Runs after every step that was not paused, so a pause triggered on FixedUpdate lets the
        // tween advance one step and then wait that long.
        foreach (tk2dPause pause in m_Pauses)
        {
            if (pause.triggerEvent == TriggerEvent.FixedUpdate)
            {
                m_PauseTime = pause.pauseDuration;
            }
        }
    }

    public override void FixedAnimate ()
    {
        // Only runs when the animation is enabled and in fixed-step mode.
        if (m_Enabled == false || m_FixedAnimate == false)
        {
            return;
        }

        if (m_PauseTime > 0)
        {
            m_PauseTime -= Time.deltaTime;
            return;
        }

        base.FixedAnimate();
        // Unity reports the fixed timestep as Time.deltaTime inside FixedUpdate, so each call
        // advances by one fixed step.
        m_Time = Mathf.Clamp(m_AnimateForward ? m_Time + Time.deltaTime : m_Time - Time.deltaTime, 0, m_Duration);

        float newRed = m_FromColour.r == m_ToColour.r ? m_FromColour.r : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.r, m_ToColour.r, m_Time / m_Duration);
        float newGreen = m_FromColour.g == m_ToColour.g ? m_FromColour.g : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.g, m_ToColour.g, m_Time / m_Duration);
        float newBlue = m_FromColour.b == m_ToColour.b ? m_FromColour.b : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.b, m_ToColour.b, m_Time / m_Duration);
        float newAlpha = m_FromColour.a == m_ToColour.a ? m_FromColour.a : tk2dEasing.Ease(m_EasingDirection, m_EasingType, m_FromColour.a, m_ToColour.a, m_Time / m_Duration);

        m_CachedSprite.color = new Color (newRed, newGreen, newBlue, newAlpha);

        switch (m_LoopType)
        {
            case LoopType.Reset:
                // This only rewinds time. The endpoints and any Start pause are left as they are.
                if (m_Time == m_Duration)
                {
                    m_Time = 0;
                    OnLoop();

                    foreach (tk2dPause pause in m_Pauses)
                    {
                        if (pause.triggerEvent == TriggerEvent.OnLoop)
                        {
                            m_PauseTime = pause.pauseDuration;
                        }
                    }
                }
                break;
            case LoopType.Bounce:
                if ((m_AnimateForward == true && m_Time == m_Duration) || (m_AnimateForward == false && m_Time == 0))
                {
                    m_AnimateForward = !m_AnimateForward;
                    OnLoop();

                    foreach (tk2dPause pause in m_Pauses)
                    {
                        if (pause.triggerEvent == TriggerEvent.OnLoop)
                        {
                            m_PauseTime = pause.pauseDuration;
                        }
                    }
                }
                break;
            default:
                if (m_Time == m_Duration)
                {
                    m_Enabled = false;
                    OnComplete();
                }
                break;
        }

        // Re-armed after every fixed step that was not paused, as in Animate.
        foreach (tk2dPause pause in m_Pauses)
        {
            if (pause.triggerEvent == TriggerEvent.FixedUpdate)
            {
                m_PauseTime = pause.pauseDuration;
            }
        }
    }
    #endregion
}
