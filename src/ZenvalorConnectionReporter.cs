/*
 * Sends a ping statistic for a network agent at a fixed interval, running the loop as a coroutine
 * hosted on that agent. StartReporter starts the loop only when none is running, and StopReporter
 * stops it only when one is, so repeated calls do nothing.
 */
using UnityEngine;
using System.Collections;


public class ZenvalorConnectionReporter
{
    private const float PING_STAT_INTERVAL = 5.0f;
    Coroutine coroutine = null;
    ZenvalorNetworkAgent _agent;
    RealTimeNetworkAgent.EmitCategory category = 0;

    public ZenvalorConnectionReporter(ZenvalorNetworkAgent agent)
    {
        _agent = agent;
    }

    public void StopReporter()
    {
        if (coroutine != null)
        {
            _agent.StopCoroutine(coroutine);
            coroutine = null;
        }
    }

    public void StartReporter()
    {
        if (coroutine == null)
        {
            coroutine = _agent.StartCoroutine(LoopCoroutine());
        }
    }

    public void SetCategory(RealTimeNetworkAgent.EmitCategory categoryType)
    {
      category = categoryType;
    }

    // 循环定时发送ping统计
    IEnumerator LoopCoroutine()
    {
        WaitForSeconds secondWait = new WaitForSeconds(PING_STAT_INTERVAL);
        while (true)
        {
            // The category is read on each pass, so SetCategory takes effect at the next send. The
            // first send happens at start, then one every five seconds.
            _agent.EmitPingStat(category);
            yield return secondWait;
        }
    }


}
