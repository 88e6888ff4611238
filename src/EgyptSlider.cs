using UnityEngine;

/// <summary>
/// Pushes back and forth along local z at 20 units per second, alternating between a stop at
/// OutLength and a return point of 95.6. Each completed return reports achievement 3.
/// </summary>
public class EgyptSlider : MonoBehaviour
{

    private bool Out;
    private bool Back;

    /// <summary>
    /// Check if the player really push this Slider in a long time.
    /// </summary>
    public bool LongPush;
    private bool LongBack;

    /// <summary>
    /// Slider will stop in this position when its moving out.
    /// </summary>
    private int OutLength = 65;

    void Start()
    {
        Out = true;
    }

    void Update()
    {
        if (Out)
        {
            transform.Translate(new Vector3(0, 0, 20f * Time.deltaTime));
        }

        if (Back)
        {
            transform.Translate(new Vector3(0, 0, -20f * Time.deltaTime));
        }

        if (Out)
        {
            // The out phase ends once world z drops to OutLength or below, so the slider moves
            // toward lower z while Out is set.
            if (transform.position.z <= OutLength)
            {
                Out = false;
                Back = true;

                // A long stroke lasts one cycle only: after reaching 43 the next stroke reverts to
                // the normal 65.
                if (LongBack)
                {
                    OutLength = 65;
                    LongBack = false;
                }
            }
        }

        if (Back)
        {
            if (transform.position.z >= 95.6)
            {
                Out = true;
                Back = false;

                // LongPush is consumed only at the back stop, so a request made mid-stroke takes
                // effect on the following out stroke, which then travels to 43 instead of 65.
                if (LongPush)
                {
                    OutLength = 43;
                    LongBack = true;
                    LongPush = false;
                }

                GameDataManager.Init.CheckAchieve(3, true);
            }
        }
    }
}
