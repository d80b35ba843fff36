/*
 * Holds battle events in a first-in first-out queue and, while in a Photon room, resends the
 * oldest one until a caller removes it. Cache copies the parameters and sets the first send for
 * one second later. Update resends the head every 0.2 seconds once it is due. Remove drops the
 * head only when both code and index match, so later entries wait behind it. Construct disables
 * the component in offline mode, which stops Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class CachedEventMgr : MonoSingletonAC<CachedEventMgr>
{
    private class CacheEvent
    {
        public readonly byte EventCode;

        public readonly Dictionary<byte, object> Parameters;

        public readonly int UniqueIndex;

        public float NextSendTime;

        public CacheEvent(byte eventCode, int uniqueIndex, Dictionary<byte, object> parameters)
        {
            EventCode = eventCode;
            UniqueIndex = uniqueIndex;
            // The entries are copied into a new dictionary, so adding or removing keys in the
            // caller's dictionary after Cache does not change what is resent.
            Parameters = new Dictionary<byte, object>(parameters.Count);
            foreach (KeyValuePair<byte, object> parameter in parameters)
            {
                Parameters.Add(parameter.Key, parameter.Value);
            }
            NextSendTime = Time.realtimeSinceStartup + 1.0f;
        }
    }

	private readonly Queue<CacheEvent> _cachedParameters = new Queue<CacheEvent>();

	public void Cache(byte eventCode, int uniqueIndex, Dictionary<byte, object> parameters)
	{
		CacheEvent item = new CacheEvent(eventCode, uniqueIndex, parameters);
		_cachedParameters.Enqueue(item);
	}

	public void Remove(byte eventCode, int uniqueIndex)
	{
		if (_cachedParameters.Count > 0)
		{
			CacheEvent firstEvent = _cachedParameters.Peek();
			// Only the head is compared; a matching entry further back in the queue stays queued.
			if (firstEvent.EventCode == eventCode && firstEvent.UniqueIndex == uniqueIndex)
			{
				_cachedParameters.Dequeue();
			}
		}
	}

	private void Update()
	{
		if (!PhotonNetwork.inRoom || _cachedParameters.Count <= 0)
		{
			return;
		}
		CacheEvent firstEvent = _cachedParameters.Peek();
		if (Time.realtimeSinceStartup > firstEvent.NextSendTime)
		{
			// The next time grows from the old due time, not from now: cached at 10 s, it is sent
			// once past 11 s, then past 11.2 s, then past 11.4 s.
			firstEvent.NextSendTime += 0.2f;
			PhotonNetwork.RaiseEvent(firstEvent.EventCode, firstEvent.Parameters, true, null);
		}
	}

	protected override void Construct()
	{
		enabled = (!PhotonNetwork.offlineMode);
	}

	public override void Release()
	{
	}
}
