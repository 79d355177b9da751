/*
 * Helpers for states that bob an entity vertically. RestartOscillation writes the default
 * oscillation values back. Oscillation, called each frame, accelerates a speed toward a signed cap
 * and advances a 0 to 1 height fraction by that speed. It then moves the transform by a Lerp of
 * that fraction and reverses direction at either end.
 */
using UnityEngine;

public abstract class OscillatingState<T> : State<T> where T : BaseEntity
{
    #region Methods
    public void RestartOscillation (T objectType)
    {
        objectType.oscillatingMoveUp = UnityEngine.Random.Range(0, 1) == 0;
        objectType.oscillatingVelocity = 2.0f;
        objectType.oscillatingMoveSpeed = 0.5f;
        objectType.oscillatingMaxMoveSpeed = 1.0f;
        objectType.oscillatingHeightPercentage = 0.5f;
        objectType.oscillatingTransform = null;
    }

    public void Oscillation(T objectType)
    {
        if (!objectType.oscillatingTransform)
        {
            objectType.oscillatingTransform = objectType.transform;
        }

        if (objectType.oscillatingMoveUp)
        {
            objectType.oscillatingMoveSpeed += objectType.oscillatingVelocity * Time.deltaTime;
            objectType.oscillatingMoveSpeed = (objectType.oscillatingMoveSpeed > objectType.oscillatingMaxMoveSpeed) ? objectType.oscillatingMaxMoveSpeed : objectType.oscillatingMoveSpeed;
        }
        else
        {
            objectType.oscillatingMoveSpeed -= objectType.oscillatingVelocity * Time.deltaTime;
            // When moving down, the cap has already been negated to -1, so this keeps the speed
            // from falling below -1.
            objectType.oscillatingMoveSpeed = (objectType.oscillatingMoveSpeed < objectType.oscillatingMaxMoveSpeed) ? objectType.oscillatingMaxMoveSpeed : objectType.oscillatingMoveSpeed;
        }

        objectType.oscillatingHeightPercentage += objectType.oscillatingMoveSpeed * Time.deltaTime;
        // With the defaults and deltaTime 0.02, the speed becomes 0.54 and the fraction 0.5108.
        // The transform then rises by Lerp(-1, 1, 0.5108) ≈ 0.022. The offset is added every frame
        // rather than set.
        objectType.oscillatingTransform.position += new Vector3(0, Mathf.Lerp(-1.0f, 1.0f, objectType.oscillatingHeightPercentage), 0);

        if (objectType.oscillatingMoveUp == true && objectType.oscillatingHeightPercentage >= 1.0f)
        {
            objectType.oscillatingMoveUp = false;
            // Negating the cap turns it into the floor for the down branch, and back into the
            // ceiling at the next turn.
            objectType.oscillatingMaxMoveSpeed = -objectType.oscillatingMaxMoveSpeed;
        }
        else if (objectType.oscillatingMoveUp == false && objectType.oscillatingHeightPercentage <= 0.0f)
        {
            objectType.oscillatingMoveUp = true;
            objectType.oscillatingMaxMoveSpeed = -objectType.oscillatingMaxMoveSpeed;
        }
    }
    #endregion
}
