/*
 * A one-shot action that plays a particle system on its first update and finishes right away.
 * Skipping finishes without playing the particles.
 */
using UnityEngine;

public class AnimatedActionParticles : AnimatedAction
{
    ParticleSystem particles;

    public AnimatedActionParticles(ParticleSystem particles) :
        base(0f, null, null)
    {
        this.particles = particles;
    }

    protected override void _UpdateState(float deltaTime)
    {
        particles.Play();
        FinishAnimation();
    }

    public override void Skip()
    {
        FinishAnimation();
    }
}
