/*
 * Plays the game's sounds from one scene-wide object. Start publishes this component as the static
 * Instance. Each public method plays one serialized AudioSource or a random clip from a
 * SoundsGroup, some with a pitch or a world position. Callers must wait until Start has run, since
 * Instance is null before then.
 */
using UnityEngine;

public class GameSounds : MonoBehaviour
{
    /// <summary>
    /// Set only in Start, so with several instances the last one to start wins.
    /// </summary>
    public static GameSounds Instance;

    [SerializeField]
    private AudioSource _buttonSound;

    [SerializeField]
    private AudioSource _robotReadySound;
    [SerializeField]
    private SoundsGroup _soldierReadySound;
    [SerializeField]
    private AudioSource _goblinReadySound;
    [SerializeField]
    private AudioSource _wizardReadySound;

    [SerializeField] private SoundsGroup _winSounds;
    [SerializeField] private SoundsGroup _swordSounds;
    [SerializeField] private SoundsGroup _splatSounds;

    [SerializeField] private SoundsGroup _battleStartSound;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    public void PlayButtonSound()
    {
        _buttonSound.Play();
    }

    public void BattleStartSound(float pitch)
    {
        _battleStartSound.PlayRandomSound(pitch);
    }

    public void PlaySoldierReadySound(float pitch)
    {
        _soldierReadySound.PlayRandomSound(pitch);
    }

    public void PlayRobotReadySound()
    {
        _robotReadySound.Play();
    }

    public void PlayGoblinReadySound()
    {
        _goblinReadySound.Play();
    }

    public void PlayWizardReadySound()
    {
        _wizardReadySound.Play();
    }

    public void PlayVictorySound()
    {
        _winSounds.PlayRandomSound();
    }

    /// <summary>
    /// The position lets combat hit sounds play where the hit happens.
    /// </summary>
    public void PlaySwordSounds(Vector3 soundPos)
    {
        _swordSounds.PlayRandomSound(soundPos);
    }

    public void PlaySplatSounds(Vector3 soundPos)
    {
        _splatSounds.PlayRandomSound(soundPos);
    }
}
