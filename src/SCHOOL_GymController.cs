/*
 * Keeps one of three gym layouts active and stores the choice in PERSISTENCE.instance.currentGym
 * so the choice outlives this object. Start loads the stored layout into currentGymConfiguration
 * and applies it through SetupGym. ChangeGymConfiguration advances the stored layout one step,
 * writes it back, applies it, plays the effects and adds a star from the particle system's
 * position.
 */
using UnityEngine;

public class SCHOOL_GymController : MonoBehaviour
{
    public enum gymConfiguration {basketball, gymnastics, football }
    public gymConfiguration currentGymConfiguration;

    [Header("References to Components")]
    public UI_Star_Meter myStarMeter;
    public ParticleSystem myPE;
    public AudioSource mySE;

    [Header("Gym Configurations")]
    public GameObject Basketball;
    public GameObject Gymnastics;
    public GameObject Football;

    // Start is called before the first frame update
    void Start()
    {
        myStarMeter = PERSISTENCE.instance.myStarMeter;
        currentGymConfiguration = PERSISTENCE.instance.currentGym;
        SetupGym();
    }

    public void ChangeGymConfiguration()
    {
        // Reads the stored value, not currentGymConfiguration, so the cycle of basketball, then
        // gymnastics, then football, then basketball again follows PERSISTENCE. For example, a
        // stored football becomes basketball.
        if(PERSISTENCE.instance.currentGym == gymConfiguration.basketball)
        {
            currentGymConfiguration = gymConfiguration.gymnastics;
        }
        else if (PERSISTENCE.instance.currentGym == gymConfiguration.gymnastics)
        {
            currentGymConfiguration = gymConfiguration.football;
        }
        else if (PERSISTENCE.instance.currentGym == gymConfiguration.football)
        {
            currentGymConfiguration = gymConfiguration.basketball;
        }
        PERSISTENCE.instance.currentGym = currentGymConfiguration;
        SetupGym();

        myPE.Play();
        mySE.Play();
        myStarMeter.AddStarToMeterFromWorldSpace(myPE.transform);
    }

    void SetupGym()
    {
        // Turns the other two layouts off before turning the chosen one on, leaving exactly one of
        // the three active. A value outside the three members reaches default and changes nothing.
        switch (currentGymConfiguration)
        {
            case gymConfiguration.basketball:
                Gymnastics.SetActive(false);
                Football.SetActive(false);
                Basketball.SetActive(true);
                break;

            case gymConfiguration.gymnastics:
                Basketball.SetActive(false);
                Football.SetActive(false);
                Gymnastics.SetActive(true);
                break;

            case gymConfiguration.football:
                Basketball.SetActive(false);
                Gymnastics.SetActive(false);
                Football.SetActive(true);
                break;

            default:

                break;
        }
    }
}
