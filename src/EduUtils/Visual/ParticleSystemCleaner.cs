using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Raises ParticleSystemDone once the particle system on its object is no longer alive, then
    /// destroys the object. An object without a particle system counts as done at once.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        private bool _done;

        private void Update()
        {
            if (_done)
            {
                return;
            }

            ParticleSystem particles = GetComponent<ParticleSystem>();
            if (particles != null && particles.IsAlive())
            {
                return;
            }

            _done = true;
            RaiseParticleSystemDone();
            Destroy(gameObject);
        }
    }
}
