/*
 * Fetches the current time over NTP. Init clears the stored time and tries servers from a
 * comma-separated list until one answers; the list comes from the NEON_SOCCER_NTP_SERVERS
 * environment variable or a built-in default. GetNetworkTime returns DateTime.MinValue when every
 * attempt failed.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System;

public class InternetTimeUtility 
{
    private const string TAG = "InternetTimeUtility";
    private const float timeToNextRequest = 2f;

    string[] ntpServers = (Environment.GetEnvironmentVariable("NEON_SOCCER_NTP_SERVERS") ?? "time1.google.com,time2.google.com,time3.google.com,time4.google.com,time.nist.gov").Split(',');
    int requestAttempts = 4;

    DateTime networkTime;

    public InternetTimeUtility()
    {
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        networkTime = DateTime.MinValue;
        RequestNetworkTime();
    }

    public DateTime GetNetworkTime()
    {
        return networkTime;
    }

    private void RequestNetworkTime()
    {
        bool isSucces = false;
        int currentNtpServerIndex = 0, updatingAttemptCounter = 0;
        // Makes at most requestAttempts tries. Each failure moves to the next server and wraps
        // back to index 0 after the last one.
        while (!isSucces && updatingAttemptCounter < requestAttempts)
        {
            try
            {
                networkTime = RequestNTPTime(ntpServers[currentNtpServerIndex]);
            }
            catch (Exception) {}
            if (networkTime > DateTime.MinValue)
            {
                isSucces = true;
            }
            else
            {
                currentNtpServerIndex++;
                currentNtpServerIndex = currentNtpServerIndex >= ntpServers.Length ? 0 : currentNtpServerIndex;
                updatingAttemptCounter++;
            }
        }
    }

    public DateTime RequestNTPTime(string ntpServer)
    {
        byte[] send = new byte[48];
        // A 48-byte NTP packet with only the first header byte set. The reply overwrites the same
        // buffer.
        send[0] = 0x1B;

        IPAddress[] addresses = Dns.GetHostEntry(ntpServer).AddressList;
        IPEndPoint endPoints = new IPEndPoint(addresses[0], 123);
        using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        socket.ReceiveTimeout = 500;
        socket.SendTimeout = 500;
        socket.Connect(endPoints);
        socket.Send(send);
        socket.Receive(send);
        socket.Close();

        // Bytes 40-47 hold the transmit timestamp: whole seconds since 1900, then a 32-bit
        // fraction. For example, a fraction of 0x80000000 adds 500 ms.
        ulong hTime = ((ulong)send[40] << 24) | ((ulong)send[41] << 16) | ((ulong)send[42] << 8) | (send[43]);
        ulong lTime = ((ulong)send[44] << 24) | ((ulong)send[45] << 16) | ((ulong)send[46] << 8) | (send[47]);
        ulong milliseconds = (hTime * 1000) + ((lTime * 1000) / 0x100000000L);

        DateTime dateTime = new DateTime(1900, 1, 1).AddMilliseconds((long)milliseconds);
        return dateTime;
    }
}
