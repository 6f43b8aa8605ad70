/*
 * Checks that ServerTimeControl, given a server clock an hour behind local UTC, reports that clock
 * as Unix seconds and as a UTC DateTime.
 */
using System;
using Xunit;

public class ServerTimeControlTest
{
	[Fact]
	public void ServerTimeFollowsTheServerClockAfterSet()
	{
		var ctrl = new ServerTimeControl();
		long local = (long)(DateTime.UtcNow - ServerTimeControl.UNIX_EPOCH).TotalSeconds;
		ctrl.SetServerTime( local - 3600 );
		// The few-second window allows for time passing and truncation between the two reads.
		Assert.InRange( ctrl.GetServerTime(), local - 3601, local - 3598 );
		Assert.Equal( DateTimeKind.Utc, ctrl.GetServerTimeDate().Kind );
		Assert.InRange( (DateTime.UtcNow - ctrl.GetServerTimeDate()).TotalMinutes, 59, 61 );
	}
}
