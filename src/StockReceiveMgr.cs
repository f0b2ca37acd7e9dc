using System;
using System.Collections.Generic;

/// <summary>
/// Keeps received messages by their sequence number (the value under the key given at creation)
/// until they are played in order; SequenceAlreadyNumber is the last one played.
/// </summary>
public class StockReceiveMgr
{
	private readonly string _sequenceKey;
	private readonly SortedDictionary<int, Dictionary<string, object>> _stock = new SortedDictionary<int, Dictionary<string, object>>();

	public int SequenceAlreadyNumber { get; private set; }

	public StockReceiveMgr(string sequenceKey)
	{
		_sequenceKey = sequenceKey;
	}

	private int GetSequence(Dictionary<string, object> data)
	{
		return Convert.ToInt32(data[_sequenceKey]);
	}

	/// <summary>True when data is newer than what was played and not kept yet.</summary>
	public bool CheckStockData(Dictionary<string, object> data)
	{
		int seq = GetSequence(data);
		return seq > SequenceAlreadyNumber && !_stock.ContainsKey(seq);
	}

	public void StockData(Dictionary<string, object> data)
	{
		_stock[GetSequence(data)] = data;
	}

	public void SetSequenceNumber(int seq)
	{
		SequenceAlreadyNumber = seq;
	}

	/// <summary>The highest sequence number kept or played.</summary>
	public int GetMaxSequenceNumber()
	{
		int max = SequenceAlreadyNumber;
		foreach (int seq in _stock.Keys) {
			max = Math.Max(max, seq);
		}
		return max;
	}

	/// <summary>True when a kept message has the uri.</summary>
	public bool IsIncludedUri(string uri)
	{
		foreach (var data in _stock.Values) {
			object value;
			if (data.TryGetValue("uri", out value) && value.ToString() == uri) {
				return true;
			}
		}
		return false;
	}

	/// <summary>The kept message with sequence number seq, or null.</summary>
	public Dictionary<string, object> FindData(int seq)
	{
		Dictionary<string, object> data;
		return _stock.TryGetValue(seq, out data) ? data : null;
	}

	public void UpdateSequenceAlreadyNumber(Dictionary<string, object> data)
	{
		SequenceAlreadyNumber = GetSequence(data);
	}

	public void RemoveSelectData(Dictionary<string, object> data)
	{
		_stock.Remove(GetSequence(data));
	}
}
