/*
 * Runs the first-level tutorial as a chain of steps. The current step's check sits in
 * _tutorialAction and Update calls it each frame, while each Start… method arms a step by showing
 * its arrows and text. The steps are: swipe to the enemy castle and back, train two gold miners,
 * train three soldiers, then press attack, with Invoke delays between them. Outside location 0 at
 * level 0, only the empty step runs and every hint stays hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TutorialController : MonoBehaviour
{
    [SerializeField] private Text _tutorialText;
    [SerializeField] private GameObject _castleIcons;
    [SerializeField] private GameObject _tutorialTextPanel;
    
    [SerializeField] private GameObject _arrowGoldMiner;
    [SerializeField] private GameObject _arrowSoldier;

    /// <summary>
    /// Holds the check for the current step; Start puts the empty step here, so Update always has
    /// something to call.
    /// </summary>
    [SerializeField] System.Action _tutorialAction;

    [SerializeField] private GameObject _gameUI;

    private bool _needToSwipeBack;

    [SerializeField] private GameObject _arrowSwipeR;
    [SerializeField] private GameObject _arrowSwipeL;

    /// <summary>
    /// Static step counters, set to zero in Start and compared against the training goals.
    /// </summary>
    public static int TrainedGoldMiners = 0;
    public static int TrainedSoldiers = 0;

    [SerializeField] private GameObject _unitActions;
    [SerializeField] private GameObject _arrowAttack;


    private void OnEnable()
    {
        // The handler is subscribed only in the tutorial level, which is the same check OnDisable
        // uses to unsubscribe it.
        if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
        {
            GameModel.OnPlayerAttackStart += ReceiveCommandAttack;
        }
    }
    private void OnDisable()
    {
        if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
        {
            GameModel.OnPlayerAttackStart -= ReceiveCommandAttack;
        }
    }
    
    void Start()
    {
        TrainedGoldMiners = 0;
        TrainedSoldiers = 0;
        StartNoAction();

        if (GameModel.CurrentLocationIndex == 0 && GameModel.Level == 0)
        {
            // Invoke calls methods by name, so renaming any of these methods stops the chain. The
            // game UI is switched off on both sides of the swipe step, which starts at 1.5 s.
            Invoke("TurnOffGameUI", 0.1f);
            Invoke("TurnOffGameUI", 1.6f);
            Invoke("StartActionTutorialSwipeLR", 1.5f);
            _unitActions.SetActive(false);
        }
    }

    void Update()
    {
        _tutorialAction.Invoke();
    }

    private void DisableAllTutorials()
    {
        HideTutorialText();
        _castleIcons.SetActive(false);
        _arrowSoldier.SetActive(false);
        _arrowGoldMiner.SetActive(false);
        _arrowSwipeR.SetActive(false);
        _arrowSwipeL.SetActive(false);
        _arrowAttack.SetActive(false);
    }

    private void SetTutorialText(string text)
    {
        _tutorialText.text = text;
        _tutorialTextPanel.SetActive(true);
    }
    private void HideTutorialText()
    {
        _tutorialTextPanel.SetActive(false);
    }

    //END
    private void StartNoAction()
    {
        _tutorialAction = NoAction;
        DisableAllTutorials();
    }

    private void NoAction()
    {
    }

    //SWIPE LEFT RIGHT
    private void StartActionTutorialSwipeLR()
    {
        _arrowSwipeR.SetActive(true);
        _arrowSwipeL.SetActive(false);
        _tutorialAction = ActionTutorialSwipeLR;
        SetTutorialText("Swipe!");
        _castleIcons.SetActive(true);
    }

    private void TurnOffGameUI()
    {
        _gameUI.SetActive(false);
    }

    private void ActionTutorialSwipeLR()
    {
        // This step has two phases: first it waits for the camera to reach the enemy castle and
        // flips the arrow to point left, then it waits for the camera to come back near the player
        // castle.
        if (_needToSwipeBack)
        {
            if (Inertia.Instance.CameraNearPlayerCastle())
            {
                StartNoAction();
                Invoke("StartActionBuildGoldMiner", 1);
            }
        }
        else
        {
            if (Inertia.Instance.CameraNearEnemyCastle())
            {
                _needToSwipeBack = true;            

                if (!(_arrowSwipeL.activeSelf))
                {
                    _arrowSwipeR.SetActive(false);
                    _arrowSwipeL.SetActive(true);
                    SetTutorialText("Swipe!");
                }
            }
        }
    }


    //BUILD MINERS
    private void StartActionBuildGoldMiner()
    {
        _arrowGoldMiner.SetActive(true);
        _gameUI.SetActive(true);
        _tutorialAction = ActionBuildGoldMiner;
        SetTutorialText("Train 2 Gold Miners");
    }

    private void ActionBuildGoldMiner()
    {
        // More than one means at least two, which matches the "Train 2 Gold Miners" goal.
        if (TrainedGoldMiners > 1)
        {
            StartNoAction();
            Invoke("StartActionBuildSoldiers", 1);
        }
    }

    //BUILD SOLDIERS
    private void StartActionBuildSoldiers()
    {
        _arrowSoldier.SetActive(true);
        _gameUI.SetActive(true);
        _tutorialAction = ActionBuildSoldiers;
        SetTutorialText("Train 3 Soldiers");
    }

    private void ActionBuildSoldiers()
    {
        // This waits for at least three soldiers; the unit action buttons return 26 s later and
        // the attack hint one second after that.
        if (TrainedSoldiers > 2)
        {
            StartNoAction();
            Invoke("EnableUnitActions", 26);
            Invoke("StartActionAttack", 27);
        }
    }

    private void EnableUnitActions()
    {
        _unitActions.SetActive(true);
    }

    //ATTACK
    private void StartActionAttack()
    {
        _tutorialAction = ActionAttack;
        _arrowAttack.SetActive(true);
    }

    private void ActionAttack()
    {

    }

    private void ReceiveCommandAttack()
    {
        // Delegates compare by target and method, so this ends the tutorial only while the attack
        // step is current.
        if (_tutorialAction == ActionAttack)
        {
            StartNoAction();
        }
    }
}
