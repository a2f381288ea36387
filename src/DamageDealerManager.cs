/*
 * Runs the game clock. Every RoundTime seconds each repairable gets a chance at a new bubble.
 * Every TravelUpdateTime seconds the distance grows by the engine's health. The progress and
 * health bars are redrawn each frame. Reaching MaxDistanceToTravel, or the oxygen entity falling
 * to zero, reloads scene 0.
 */
using Rewired;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DamageDealerManager : MonoBehaviour
{
    public float RoundTime;
    public float TravelUpdateTime;
    public float MaxDistanceToTravel;
    public List<CharacterMovement> characters;

    private List<RepairableEntityBase> _repairableEntities = new List<RepairableEntityBase>();
    private float _roundELapsed;
    private float _travelUpdateElapsed;
    private float _distanceTravelled;
    public Image engineHpUi;
    public Image engineO2Ui;
    public RepairableEntityBase EngineEntity;
    public RepairableEntityBase o2Entity;
    public Image progressBar;

    /// <summary>
    /// An entity that still shows a bubble keeps it, because AddRepairCondition returns early. An
    /// entity with no tool list gets Nothing, which adds no bubble.
    /// </summary>
    private void StartNewRound()
    {
        foreach (RepairableEntityBase repairEntity in _repairableEntities)
        {
            // get new condition
            eToolType neededTool = repairEntity.GetNextNeededTool();

            // set new contionion
            repairEntity.AddRepairCondition(neededTool);
        }
    }

    void Awake()
    {
        // FindObjectsOfType skips inactive objects, so entities that are inactive at Awake never
        // join the rounds.
        _repairableEntities = FindObjectsOfType<RepairableEntityBase>().ToList();
    }

    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        _roundELapsed += Time.deltaTime;
        if (_roundELapsed >= RoundTime)
        {
            // Subtracting keeps the overshoot: with RoundTime 10 and 10.02 elapsed, the next round
            // counts from 0.02.
            _roundELapsed -= RoundTime;
            StartNewRound();
        }

        _travelUpdateElapsed += Time.deltaTime;
        if (_travelUpdateElapsed >= TravelUpdateTime)
        {
            _travelUpdateElapsed -= TravelUpdateTime;
            // Distance gained is engine health times the interval; health 50 with a 0.5 second
            // interval adds 25.
            _distanceTravelled += EngineEntity.currentHp * TravelUpdateTime;

        }

        progressBar.fillAmount = _distanceTravelled / MaxDistanceToTravel;


        if (_distanceTravelled >= MaxDistanceToTravel)
        {
            print("wind");
            SceneManager.LoadScene(0);
        }

        if (o2Entity.currentHp <= 0)
        {
            print("loose");
            SceneManager.LoadScene(0);
        } 


        // The fills are health fractions; health 30 of 100 fills 0.3.
        engineHpUi.fillAmount = EngineEntity.currentHp / EngineEntity.maxHp;
        engineO2Ui.fillAmount = o2Entity.currentHp / o2Entity.maxHp;

    }
}
