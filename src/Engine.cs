/*
 * An engine that loses damageSpeed health per second, regains repairValue on each repair up to
 * maxHp, and scales its smoke with lost health.
 */
using UnityEngine;

public class Engine : RepairableEntityBase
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
        // One frame can take health below zero; the next frame sets it to 0.
        if (currentHp >= 0)
        {

            currentHp -= Time.deltaTime * damageSpeed;
            
        }
        else
        {
            currentHp = 0;
        }
        // Smoke scales with the lost fraction once it reaches timeOffset. With maxHp 100 and 60
        // health, the fraction is 0.4, so the rate is 0.4 × maxParticles; above 70 health the rate
        // stays at 0.1.
        if (1-currentHp/maxHp >= timeOffset)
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
