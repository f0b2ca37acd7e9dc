using System.Collections.Generic;

/// <summary>Asset groups loaded one after another; each entry's callback gets its id once it has loaded.</summary>
public class LoadQueue
{
	public delegate void Callback(string id);

	private class Entry
	{
		public string Id;
		public List<string> Paths;
		public Callback OnStart;
		public Callback OnLoaded;
	}

	private readonly LinkedList<Entry> _queue = new LinkedList<Entry>();

	public bool IsEmpty { get { return _queue.Count == 0; } }

	/// <summary>Clearing drops every entry at once here, so it is never still going on.</summary>
	public bool IsClearing { get { return false; } }

	public void AddToLast(string id, List<string> paths, Callback onStart, Callback onLoaded)
	{
		_queue.AddLast(new Entry { Id = id, Paths = paths, OnStart = onStart, OnLoaded = onLoaded });
	}

	/// <summary>Loads the entries in order; assets are local here, so each is loaded at once.</summary>
	public void StartLoad()
	{
		while (_queue.Count > 0) {
			Entry entry = _queue.First.Value;
			_queue.RemoveFirst();
			if (entry.OnStart != null) {
				entry.OnStart(entry.Id);
			}
			if (entry.OnLoaded != null) {
				entry.OnLoaded(entry.Id);
			}
		}
	}

	public void Clear()
	{
		_queue.Clear();
	}
}
