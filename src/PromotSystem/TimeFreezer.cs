using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// Stops game time (Time.timeScale 0) while its object is active. UnFreezeTime, or disabling,
    /// gives back the time scale it found.
    /// </summary>
    public class TimeFreezer : MonoBehaviour
    {
        float savedTimeScale = 1;
        bool frozen;

        void OnEnable()
        {
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
            frozen = true;
        }

        void OnDisable()
        {
            UnFreezeTime();
        }

        public void UnFreezeTime()
        {
            if (frozen)
            {
                frozen = false;
                Time.timeScale = savedTimeScale;
            }
        }
    }
}
