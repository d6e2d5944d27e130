using System;
using System.Net.Sockets;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// Class containing algorithms for searching for LAN instruments off the local subnet.
  /// </summary>
  public class NonLocalServerSearch
  {
    /// <summary>
    /// Callback used for returning information about progress of an algorithm invocation.
    /// </summary>
    /// <param name="server">The search instance reporting progress.</param>
    /// <param name="ipAddressEx">IP address of slave with which communication was attempted.</param>
    /// <param name="index">Index of server in range from 0 to ipRange-1.</param>
    /// <param name="ipRange">Total number of servers in search range.</param>
    /// <param name="action">Enum describing the action taking place at the moment.</param>
    public delegate void InformationCallback(NonLocalServerSearch server, IPAddressEX ipAddressEx, int index, int ipRange, Reason action);

    /// <summary>
    /// The private constructor forces creation through CreateInstance, so the callback is attached
    /// before any search starts.
    /// </summary>
    private NonLocalServerSearch() { }

    private bool _canceled = false;

    /// <summary>
    /// With no callback, progress and found servers go unreported. The callback runs on the thread
    /// doing the search.
    /// </summary>
    private void OnPingProgress(IPAddressEX ipAddressEx, int count, int maxCount, Reason reason)
    {
      if (this.InformationCallbackMethod != null)
      {
        this.InformationCallbackMethod(this, ipAddressEx, count, maxCount, reason);
      }
    }

    private InformationCallback InformationCallbackMethod;

    private void PingProgressCallback(IPAddressEX ipAddressEx, int count, int maxCount)
    {
      this.OnPingProgress(ipAddressEx, count, maxCount, Reason.Pinging);
    }

    /// <summary>
    /// Lan timeout in milliseconds.
    /// </summary>
    public int LanTimeoutMilliseconds
    {
      get { return this._lanTimeoutMilliseconds; }
      set { this._lanTimeoutMilliseconds = value; }
    }

    /// <summary>
    /// Ping timeout in milliseconds.
    /// </summary>
    public int PingTimeoutMilliseconds
    {
      get { return this._pingTimeoutMilliseconds; }
      set { this._pingTimeoutMilliseconds = value; }
    }

    /// <summary>
    /// Creates instance of this class, setting a callback for communication.
    /// </summary>
    /// <param name="callback">The callback to use for information from a search.</param>
    /// <returns>New instance of this class.</returns>
    public static NonLocalServerSearch CreateInstance(InformationCallback callback)
    {
      return new NonLocalServerSearch()
      { InformationCallbackMethod = callback };
    }

    /// <summary>
    /// Cancel any ongoing search being done by this class. Applies to all types of search.
    /// </summary>
    public bool Cancel
    {
      get { return this._canceled; }
      set { this._canceled = value; }
    }

    private int _lanTimeoutMilliseconds = 3000;

    private int _pingTimeoutMilliseconds = 250;

    /// <summary>
    /// Gets LAN IO Manager IP addresses in specified IP range, simple search over local network.
    /// </summary>
    /// <param name="ipAddressEXStart">Starting IPAddressEX.</param>
    /// <param name="ipRange">Range of servers to search.  Search will be from start to start+ipRange-1, inclusive.</param>
    /// <remarks>
    /// Returns IP addresses of available LAN IO Manager.  This method will increment through
    /// the local subnet from the initial IPAddressEX (inclusive) for ipRange IPAddressEXs,
    /// and then it will perform a ping and then a request for LAN IO service connection
    /// for each step.
    /// </remarks>
    public void GetNonLocalServersOnePass(IPAddressEX ipAddressEXStart, int ipRange)
    {
      // The search never clears Cancel itself. Once it is set, every later call returns at once
      // until a caller sets it back to false.
      if (this._canceled)
      {
        return;
      }
      if (ipAddressEXStart == null)
      {
        // Just because an address is required.
        return;
      }

      // This lookup fills in the IP address on the caller's own object, not on a copy made here.
      if (ipAddressEXStart.IsValidHostname && !ipAddressEXStart.IsValidIpAddress)
      {
        // If an IP address was not defined, get it from IO Library using hostname
        ipAddressEXStart.LookupIpAddressV4();
      }

      if (!ipAddressEXStart.IsValidIpAddress)
      {
        // At this point, there's nothing that can be done, because a ping operation requires an IP address
        return;
      }

      this.OnPingProgress(null, 0, 0, Reason.Beginning);

      int ipRangeEnd = ipRange;
      // The loop advances this instance, not ipAddressEXStart, because the increment reassigns the
      // local variable.
      IPAddressEX ipAddressEx = new IPAddressEX(ipAddressEXStart);

      using (IORemoteClient client = IORemoteClient.CreateInstance())
      {
        using (ICMP icmpPing = ICMP.CreateSendInstance())
        {
          // With no client the loop is skipped, but Finished is still reported.
          if (client != null)
          {
            for (int count = 0; count < ipRange; count++)
            {

              if (this._canceled)
              {
                break;
              }
              this.OnPingProgress(ipAddressEx, count, ipRangeEnd, Reason.Pinging);
              // This is checked again after the callback because the callback may set Cancel, and
              // the next step blocks.
              if (this._canceled)
              {
                break;
              }
              // Cancel is only polled between steps. With the defaults, one address can block for
              // up to 250 ms of ping plus 3000 ms of LAN check before a cancel takes effect.
              if (icmpPing.PingOneSynchronous(ipAddressEx, this._pingTimeoutMilliseconds))
              {
                this.OnPingProgress(ipAddressEx, count, ipRangeEnd, Reason.Checking);
                // Check for presence of IO Manager
                if (client.IsServerPresent(ipAddressEx, IPAddressEX.LanProtocolEnum.Instr0, this._lanTimeoutMilliseconds))
                {
                  if (this._canceled)
                  {
                    break;
                  }
                  // Protocol and MAC are filled in only for found hosts, before Found is reported,
                  // so the callback sees complete data.
                  ipAddressEx.Protocol = IPAddressEX.LanProtocolEnum.Instr0;
                  ipAddressEx.LookupMacAddress();
                  if (this._canceled)
                  {
                    break;
                  }
                  this.OnPingProgress(ipAddressEx, count, ipRangeEnd, Reason.Found);
                }
              }
              // Increment the address and allow possibility of rollover.
              IncrementIPAddressEXIPv4(ref ipAddressEx);
            }
          }
        }
      }

      if (this._canceled)
      {
        // Canceled and Finished both report count equal to range, so a progress bar ends full
        // either way.
        this.OnPingProgress(null, ipRangeEnd, ipRangeEnd, Reason.Canceled);
        return;
      }

      this.OnPingProgress(null, ipRangeEnd, ipRangeEnd, Reason.Finished);
    }
    /// <summary>
    /// Delegate for callback from GetNonLocalServersOnePass.
    /// </summary>
    /// <param name="ipAddressEXStart">Starting IP address.</param>
    /// <param name="ipRange">Number of servers to check for.</param>
    public delegate void GetNonLocalServersOnePassDelegate(IPAddressEX ipAddressEXStart, int ipRange);

    /// <summary>
    /// Asynchronous invocation of discovery, using IPAddressEX start and end.
    /// </summary>
    /// <param name="ipAddressEXStart">Starting IP address.</param>
    /// <param name="ipAddressEXEnd">Ending IP address.</param>
    /// <returns>The NonLocalsServersOnePassAsyncInfo object.</returns>
    public NonLocalServersOnePassAsyncInfo GetNonLocalServersOnePassBeginInvoke(IPAddressEX ipAddressEXStart, IPAddressEX ipAddressEXEnd)
    {
      // When end is before start the range is 0. No address is tried, but Beginning and Finished
      // are still reported.
      int ipRange = IPAddressEXDiff(ipAddressEXStart, ipAddressEXEnd);
      return GetNonLocalServersOnePassBeginInvoke(ipAddressEXStart, ipRange);
    }

    /// <summary>
    /// Asynchronous invocation of discovery, using IPAddressEX start and range as Int32.
    /// </summary>
    /// <param name="ipAddressEXStart">Starting IP address in range.</param>
    /// <param name="ipRange">Range of servers to check.</param>
    /// <returns>Asynchronous result from the BeginInvoke.</returns>
    public NonLocalServersOnePassAsyncInfo GetNonLocalServersOnePassBeginInvoke(IPAddressEX ipAddressEXStart, int ipRange)
    {
      GetNonLocalServersOnePassDelegate cbGetNonLocalServersOnePass = this.GetNonLocalServersOnePass;

      // The delegate BeginInvoke runs the search on a thread-pool thread. Exceptions from the
      // search only surface when EndInvoke is called on the returned info.
      System.IAsyncResult iAsyncResult = cbGetNonLocalServersOnePass.BeginInvoke(ipAddressEXStart, ipRange, null, null);
      NonLocalServersOnePassAsyncInfo nlsInfo = new NonLocalServersOnePassAsyncInfo(cbGetNonLocalServersOnePass, iAsyncResult);
      return nlsInfo;
    }
    /// <summary>
    /// Describes the NonLocalServersOnePass delegate and the iAsyncResult to access information later.
    /// </summary>
    public class NonLocalServersOnePassAsyncInfo
    {
      /// <summary>
      /// Delegate used.  Provides target of (thread's) communication.
      /// </summary>
      public NonLocalServerSearch.GetNonLocalServersOnePassDelegate gnlsDelegate;
      /// <summary>
      /// Result of the BeginInvoke on the threaded process.
      /// </summary>
      public System.IAsyncResult iAsyncResult;
      private NonLocalServersOnePassAsyncInfo() { }

      /// <summary>
      /// Constructor for NonLocalsServersOnePassAsyncInfo.
      /// </summary>
      /// <param name="d">delegate used for call.</param>
      /// <param name="r">Result of BeginInvoke on the delegate, providing references to thread events.</param>
      public NonLocalServersOnePassAsyncInfo(NonLocalServerSearch.GetNonLocalServersOnePassDelegate d, IAsyncResult r)
      {
        this.gnlsDelegate = d;
        this.iAsyncResult = r;
      }
    }

    /// <summary>
    /// Enum of reasons for the callback.
    /// </summary>
    public enum Reason
    {
      /// <summary>
      /// Checking for a LAN IO server at the current IP address, which answered the ping.
      /// </summary>
      Checking,
      /// <summary>
      /// A Lan Io Slave was found at the current IP address index.
      /// </summary>
      Found,
      /// <summary>
      /// The current IP address index was skipped for some reason.
      /// </summary>
      Skipping,
      /// <summary>
      /// Server IP address iteration was finished.
      /// </summary>
      Finished,
      /// <summary>
      /// Pinging the current server.
      /// </summary>
      Pinging,
      /// <summary>
      /// Beginning the search.
      /// </summary>
      Beginning,
      /// <summary>
      /// Canceled by user.
      /// </summary>
      Canceled
    }

    private delegate bool IsServerPresentAsync(IPAddressEX ipAddressEx, IPAddressEX.LanProtocolEnum protocol, int timeoutMs);

    /// <summary>
    /// Increment the IP address by one, allowing for rollover.
    /// </summary>
    /// <param name="ipAddressEX">Address to increment</param>
    /// <returns>true, except if incrementing is no longer permitted(blocking search at end of address space).</returns>
    public static bool IncrementIPAddressEXIPv4(ref  IPAddressEX ipAddressEX)
    {
      bool retVal = true;

      // The indexing assumes four address bytes, so only IPv4 addresses are supported.
      byte[] address = ipAddressEX.GetAddressBytes();
      if (address[3] < 255)
      {
        address[3]++;
      }
      else
      {
        address[3] = 0;
        if (address[2] < 255)
        {
          address[2]++;
        }
        else
        {
          address[2] = 0;
          if (address[1] < 255)
          {
            address[1]++;
          }
          else
          {
            address[1] = 0;
            if (address[0] < 255)
            {
              address[0]++;
            }
            else
            {
              retVal = false;  // This means no further IP addresses permitted
            }
          }
        }
      }

      string newIpAddressString = string.Format("{0}.{1}.{2}.{3}", address[0], address[1], address[2], address[3]);
      ipAddressEX = IPAddressEX.ParseIpAddress(newIpAddressString);

      // A result ending in 0 or 255 is still returned through the ref parameter, together with
      // false.
      if (!IsIPAddressEXValid(ipAddressEX))
      {
        retVal = false;
      }
      return retVal;
    }

    /// <summary>
    /// The final address cannot be 0 or 255, because those are special IP addresses.
    /// </summary>
    /// <param name="ipAddressEx">IPAddressEX to check.</param>
    /// <returns>false if not valid.</returns>
    public static bool IsIPAddressEXValid(IPAddressEX ipAddressEx)
    {
      bool retVal = true;
      byte[] address = ipAddressEx.GetAddressBytes();

      // Only the last byte is checked. Network and broadcast addresses for subnets other than /24
      // are not detected.
      if (address[3] == 0 ||
          address[3] == 255)
      {
        retVal = false;
      }

      return retVal;
    }

    /// <summary>
    /// Number of addresses between addresses.
    /// </summary>
    /// <param name="start">Start of range.</param>
    /// <param name="end">End of range.</param>
    /// <returns>Count including both endpoints.</returns>
    /// <remarks>
    /// This algorithm is not proven to work in all cases, particularly
    /// if the last block is different when expressed as 255+a, 0.
    /// </remarks>
    public static int IPAddressEXDiff(IPAddressEX start, IPAddressEX end)
    {
      int retVal = 0;
      byte[] addressStart = start.GetAddressBytes();
      byte[] addressEnd = end.GetAddressBytes();

      // Compute result pointwise.
      int[] result = new int[addressEnd.Length];
      // This assumes both addresses have the same byte count.
      for (int i = 0; i < result.Length; i++)
      {
        result[i] = addressEnd[i] - addressStart[i];
      }

      // flip negative number over by adding 256 and adjusting the rightmost integer to the left
      for (int i = result.Length - 1; i > 0; i--)
      {
        if (result[i] < 0)
        {
          result[i] = 256 + result[i];
          result[i - 1]--;
        }
      }

      // A negative leading difference means end is before start, and 0 is returned.
      if(result[0] >= 0)
      {
      retVal = result[0];
      for (int i = 1; i < result.Length; i++)
      {
        retVal = 256 * retVal + result[i];
      }

      // Add 1 because count includes both endpoints.
      retVal++;
      }
      return retVal;
    }
  }
}
