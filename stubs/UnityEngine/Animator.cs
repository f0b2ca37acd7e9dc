// Stand-in for UnityEngine (not the real engine): Animator; it takes its parameters and plays nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
        }

        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        public void SetInteger(string name, int value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }
}
