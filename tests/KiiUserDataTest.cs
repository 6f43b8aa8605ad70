using System;
using System.IO;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;
using static KiiRun;

/// <summary>User data written by a KiiCmd* operation is read back into GameParam by its KiiCmdLoad* command.</summary>
public class KiiUserDataTest : KiiStoreTest
{
	[Fact]
	public void SushiCollectionCheckIsStoredAndLoadedBackIntoGameParam()
	{
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdCreateUser("user1", "pass1", "Taro")));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadCollectionData()));   // creates the collection objects
		Assert.False(GameParam.GetSushiCollectionCheckFlag(3));

		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdSushiCollectionCheck(new[] { 3, 5 })));

		// Forget the local copy, then read it back from the store.
		GameParam.SetSushiCollectionUsrd(new SushiCollectionUsrd());
		GameParam.InitParam();
		Assert.False(GameParam.GetSushiCollectionCheckFlag(3));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadCollectionData()));
		Assert.True(GameParam.GetSushiCollectionCheckFlag(3));
		Assert.True(GameParam.GetSushiCollectionCheckFlag(5));
		Assert.False(GameParam.GetSushiCollectionCheckFlag(4));
	}
}
