using System.Diagnostics;

/// <summary>The time spent between Start and Stop of one label, and how often, since the last Reset.</summary>
public class ProfilerRecording
{
	public readonly string id;
	Stopwatch m_Watch = new Stopwatch();
	int m_iCount = 0;

	public ProfilerRecording( string id )
	{
		this.id = id;
	}

	public void Start()
	{
		m_Watch.Start();
	}

	public void Stop()
	{
		if( m_Watch.IsRunning )
		{
			m_Watch.Stop();
			m_iCount++;
		}
	}

	public void Reset()
	{
		m_Watch.Reset();
		m_iCount = 0;
	}

	public float Seconds
	{
		get { return (float)m_Watch.Elapsed.TotalSeconds; }
	}

	public int Count
	{
		get { return m_iCount; }
	}
}
