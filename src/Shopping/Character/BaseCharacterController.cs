using UnityEngine;

namespace Shopping.Character
{
    /// <summary>
    /// The shopper's animations: walking, standing, sad, and a short happy one after a buy.
    /// </summary>
    public class BaseCharacterController : MonoBehaviour
    {
        [SerializeField]
        private tk2dSpriteAnimator _animator;

        private bool _walk;
        private bool _sad;

        public void StartWalk(float speed)
        {
            SetState(true, _sad);
        }

        public void StopWalk()
        {
            SetState(false, _sad);
        }

        public void StandSad(bool sad)
        {
            SetState(_walk, sad);
        }

        /// <summary>
        /// The happy clip plays for a second, then the walk or stand clip goes on.
        /// </summary>
        public void StandHappy(bool happy)
        {
            CancelInvoke(nameof(PlayCurrent));
            if (happy)
            {
                _animator.Play("happy");
                Invoke(nameof(PlayCurrent), 1f);
            }
            else
            {
                PlayCurrent();
            }
        }

        private void SetState(bool walk, bool sad)
        {
            if (walk == _walk && sad == _sad)
            {
                return;
            }
            _walk = walk;
            _sad = sad;
            PlayCurrent();
        }

        private void PlayCurrent()
        {
            _animator.Play(_walk ? "walk" : _sad ? "sad" : "idle");
        }
    }
}
