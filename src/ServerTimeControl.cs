/*
 * Tracks server time as a fixed offset from the local UTC clock, in whole Unix seconds.
 * SetServerTime records the difference once, and later reads subtract it from the current local
 * time.
 */
using System;

public class ServerTimeControl
{
    private long m_ServerTimeDiff;

    public static readonly DateTime UNIX_EPOCH = new DateTime( 1970 , 1 , 1 , 0,0,0 , DateTimeKind.Utc );

    public ServerTimeControl()
    {
    }

    public void SetServerTime( long serverTime )
    {
        // For example, local 1000 and server 990 store 10, so when local time reaches 1060,
        // GetServerTime returns 1050. Before any call the offset is 0 and local time is returned.
        m_ServerTimeDiff = GetUnixTimeNow() - serverTime;
    }
    public long GetServerTime()
    {
        return GetUnixTimeNow() - m_ServerTimeDiff;
    }
    public DateTime GetServerTimeDate()
    {
        // Seconds are scaled to ticks and added to the epoch's ticks to give a UTC DateTime.
        return new DateTime( GetServerTime() * TimeSpan.TicksPerSecond + UNIX_EPOCH.Ticks , DateTimeKind.Utc );
    }
 
    private long GetUnixTimeNow( )
    {
        return GetUnixTime( DateTime.UtcNow );
    }
    private long GetUnixTime( DateTime dt )
    {
        // The cast truncates fractional seconds.
        return ( long )( dt - UNIX_EPOCH ).TotalSeconds;
    }
}
