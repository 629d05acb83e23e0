/*
 * Rocks a UI image about its z axis, sweeping the angle between about -10 and 10 degrees, unless
 * forceStop is set.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Ixrebex/UI/Goat")]
public class Goat : MonoBehaviour
{
    public Image goatImage;
    public bool forceStop;

    float speed = 21f;
    float roll = 0f;
    bool increase = false;

	void Update ()
    {
        if (forceStop)
            return;

        if (increase)
        {
            roll += speed * Time.smoothDeltaTime;
        }
        else
        {
            roll -= speed * Time.smoothDeltaTime;
        }
        // Direction flips only after a bound is crossed, so the angle can overshoot by one frame's
        // step, such as 21 × 0.02 s = 0.42 degrees.
        if (roll >= 10)
        {
            increase = false;
        }
        if (roll <= -10)
        {
            increase = true;
        }
        goatImage.rectTransform.eulerAngles = new Vector3(0f, 0f, roll);
	}

    public void ResetGoat()
    {
        roll = 0f;
        goatImage.rectTransform.eulerAngles = new Vector3(0f, 0f, roll);
    }
}
