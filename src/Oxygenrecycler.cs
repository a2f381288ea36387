/*
 * An oxygen unit that drains and smokes like the engine. The manager ends the game when its health
 * reaches zero.
 */
using UnityEngine;

public class Oxygenrecycler : RepairableEntityBase
{
    public float damageSpeed;
    public float repairValue;
    public ParticleSystem particles;
    public float maxParticles;
    public float timeOffset = 0.3f;

    public override void Repair()
    {
        base.Repair();
        currentHp = Mathf.Min(currentHp + repairValue, maxHp);
    }

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // Health can dip below zero for one frame before it is set to 0, which is when the
        // manager's loss check fires.
        if (currentHp >= 0)
        {

            currentHp -= Time.deltaTime * damageSpeed;
            
        }
        else
        {
            currentHp = 0;
        }
        // Once at least timeOffset of health is lost, the rate is the lost fraction ×
        // maxParticles; before that it stays at 0.1.
        if (1 - currentHp / maxHp >= timeOffset)
        {
            var emmission = particles.emission;
            emmission.rateOverTime = (1f - currentHp / maxHp) * maxParticles;
        }
        else
        {
            var emmission = particles.emission;
            emmission.rateOverTime = 0.1f;
        }
        
    }
}
