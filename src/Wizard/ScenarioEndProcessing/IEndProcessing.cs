/*
 * A scenario end step that runs as a coroutine using the given parameter.
 */
using System.Collections;

namespace Wizard.ScenarioEndProcessing
{
    public interface IEndProcessing
    {
        IEnumerator ExecuteCoroutine(EndProcessingParameter param);
    }
}
