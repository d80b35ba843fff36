/*
 * Measures latency to two Photon server addresses on two background threads started through Loom,
 * slot 0 for the China address and slot 1 for the US one. startPing resets the results and sets
 * PingRunning to 2; each thread writes a running average into its own slot of the shared pingList
 * and then decrements the counter, and the thread that brings it to zero sets isPinged. Readers
 * index pingList by slot or by CloudServerRegion cast to int, and getPing does not check isPinged,
 * so it can return values from a round still in progress.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;
using ExitGames.Client.Photon;
using MyDebug;
using Debug = MyDebug.Debug;
public class MyPingManager
{
	public static bool isPinged=false;
	private const int photonServerNum = 2;
	public MyPingManager ()
	{
		
	}

    /// <summary>
    /// When true, the first of the Attempts pings is timed but left out of the average.
    /// </summary>
    public static bool IgnoreInitialAttempt = true;
    public static int MaxMilliseconsPerPing = 800;   // timeout for each ping
    public static int Attempts = 8;
    private static int PingRunning = 0;
    /// <summary>
    /// One slot per server, each written only by its own thread.
    /// </summary>
    private static int[] pingList = new int[photonServerNum];

    private static double startTime = 0;

	/// <summary>
	/// Read and written by both ping threads so that successive pings, from either thread, start at
	/// least 150 ms apart.
	/// </summary>
	private static double LastPingTime = 0;

	public static int getPing(string address){
		return getPing (ServerSettings.FindRegionOfServerAddress (address));
	}

    public static int getPing(CloudServerRegion region)
    {
        int regionIndex = (int)region;
        return pingList[regionIndex];
    }

    public static int getNowRegionPing()
    {
        CloudServerRegion serverRegion = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
        int regionIndex = (int)serverRegion;
        return pingList[regionIndex];
    }

    /// <summary>
    /// Returns -1 until a full round has finished; afterwards the lowest slot wins, and on a tie
    /// the earlier index, since only a strictly smaller value replaces the minimum.
    /// </summary>
    public static int GetMinPingIndex()
    {
        int minPing = int.MaxValue;
        int minIndex = -1;
        if (isPinged)
        {
            for (int i = 0; i < pingList.Length; i++)
            {
                if (pingList[i] < minPing)
                {
                    minPing = pingList[i];
                    minIndex = i;
                }
            }
        }
        return minIndex;
    }

	public static bool Running()
	{
		return PingRunning > 0;
	}

    public static void startPing()
    {
        // A call during a round is ignored, leaving that round's results to finish.
        if (PingRunning > 0)
        {
            Debug.Log("ping is running!!!!");
            return;
        }

        //重置数据
        isPinged = false;
        for(int i=0;i<pingList.Length;i++)
        {
            pingList[i] = 0;
        }
        startTime = getNowTime();

        // Must equal the number of threads started below, because isPinged is set only when the
        // count reaches zero.
        PingRunning = 2;
        Loom.StartSingleThread(ThreadChina, ThreadPriority.Normal, true);
        Loom.StartSingleThread(ThreadUS, ThreadPriority.Normal, true);
    }

    static void ThreadChina()
    {
        PingSocketByDomain(DataMgrSingleton<PhotonParamMgr>.Inst.PhotonChina, pingList, 0);
    }

    static void ThreadUS()
    {
        PingSocketByDomain(DataMgrSingleton<PhotonParamMgr>.Inst.PhotonAmerican, pingList, 1);
    }

    /// <summary>
    /// Milliseconds since the Unix epoch, from the UTC clock.
    /// </summary>
    static double getNowTime()
    {
        TimeSpan times = DateTime.UtcNow - new DateTime(1970, 1, 1);
        double temp = times.TotalMilliseconds;
        return temp;
    }
    public static void PingSocketByDomain(string domain, int[] pingList, int index)
    {
        // The slot starts at the timeout value, so a thread whose first attempt throws reports
        // 800.
        pingList[index] = MaxMilliseconsPerPing;

        PhotonPing ping;
        float averageTime = 0;
        int successTimes = 0;
        for (int i = 0; i < Attempts; i++)
        {
            double nowtime = getNowTime();
            while(nowtime - LastPingTime < 150)
            {
                System.Threading.Thread.Sleep(30);
                nowtime = getNowTime();
            }
            LastPingTime = nowtime;
            
            bool overtime = false;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            
            try 
            {
                if (PhotonHandler.PingImplementation == typeof(PingNativeDynamic))
                {
                    Debug.Log("Using constructor for new PingNativeDynamic()");
                    ping = new PingNativeDynamic();
                }
                else
                {
                    ping = (PhotonPing)Activator.CreateInstance(PhotonHandler.PingImplementation);
                }
                ping.StartPing(domain);
            }
            catch(Exception e)
            {
                Debug.Log("catched: " + e);
                break;
            }

            while (!ping.Done())
            {
                // A ping still pending at the timeout is marked overtime and counted as a failure.
                if(sw.ElapsedMilliseconds >= MaxMilliseconsPerPing)
                {
                    overtime = true;
                    sw.Stop();
                    break;
                }
                System.Threading.Thread.Sleep(5);
            }
            int usetime = (int)sw.ElapsedMilliseconds;
            usetime = usetime > MaxMilliseconsPerPing ? MaxMilliseconsPerPing : usetime;
            
            // With IgnoreInitialAttempt, attempt i holds i counted samples. Example: successes of
            // 100 and 120 ms followed by a timeout give (100 + 120 + 800) / 3 = 340 at i = 3.
            if (IgnoreInitialAttempt && i == 0)
            { }
            else if (ping.Successful && !overtime)
            {
                averageTime += usetime;
                successTimes++;
                if (IgnoreInitialAttempt)
                    pingList[index] = (int)(averageTime / i);
                else//包含第一次
                    pingList[index] = (int)(averageTime / (i+1));
            }
            else
            {
                // Failures and timeouts add the full timeout to the sum, pulling the average up
                // instead of being skipped.
                averageTime += MaxMilliseconsPerPing;
                if (IgnoreInitialAttempt)
                    pingList[index] = (int)(averageTime / i);
                else//包含第一次
                    pingList[index] = (int)(averageTime / (i + 1));
            }

            ping.Dispose();
        }

        // The atomic decrement means exactly one of the two threads sees zero and publishes the
        // finished round.
        int remaining = Interlocked.Decrement(ref PingRunning);
        
        if (remaining == 0)
        {
            Debug.Log("usedtime:"+(getNowTime() - startTime).ToString());
            Debug.Log("pingList:");
            for(int i=0;i<pingList.Length;i++)
            {
                Debug.Log(pingList[i]);
            }
            isPinged = true;
        }
    }

}
