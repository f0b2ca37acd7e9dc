/*
 * Base for every post-scenario step, each of which runs as one coroutine in the controller's
 * sequence.
 */
using System.Collections;

namespace Wizard.ScenarioEndProcessing
{
    public abstract class EndProcessingBase : IEndProcessing
    {
        public abstract IEnumerator ExecuteCoroutine(EndProcessingParameter param);
    }
}
