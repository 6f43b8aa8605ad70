using System.IO;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>GameParamChecker checks a skill lottery's price (from the shop tables) against the player's purse.</summary>
public class ShopCheckTest
{
	const int NORMAL_SKILL_GACHA = 1, RARE_SKILL_GACHA = 2;    // UIGachaTop's and UISkillGacha's lottery IDs

	/// <summary>The repo's Resources, found from this file (HostRun.ResourcesDir misses it when BUILD_ROOT moves bin/).</summary>

	[Fact]
	public void SkillLotteryIsRefusedWhenMoneyOrPointsFallShortAndAcceptedWhenTheyCover()
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		ShopDatabaseManager cShop = ShopDatabaseManager.CreateInstance();
		cShop.Start();
		Assert.True(cShop.LoadRequest());
		GameParam.InitParam();

		LotteryShopData cNormal = GameParamChecker.GetLotterySkillItem(NORMAL_SKILL_GACHA);
		Assert.NotEqual(LotteryShopData.TYPE_PAID_POINT, cNormal.type);
		int nPrice = cNormal.GetPrice();
		Assert.True(nPrice > 0);
		int nShort;

		GameParam.SetGameMoney(nPrice - 1);
		Assert.Equal(ClientResultDefine.NO_GAMEMONEY, GameParamChecker.BuyLotterySkillItem(NORMAL_SKILL_GACHA, out nShort).m_nResultCord);
		Assert.Equal(1, nShort);

		GameParam.SetGameMoney(nPrice);
		Assert.Equal(ClientResultDefine.SUCCESS, GameParamChecker.BuyLotterySkillItem(NORMAL_SKILL_GACHA, out nShort).m_nResultCord);
		Assert.Equal(0, nShort);

		// The rare lottery is paid in paid points, which money does not cover.
		LotteryShopData cRare = GameParamChecker.GetLotterySkillItem(RARE_SKILL_GACHA);
		Assert.Equal(LotteryShopData.TYPE_PAID_POINT, cRare.type);
		GameParam.SetGameMoney(cRare.GetPrice() * 10);
		Assert.Equal(ClientResultDefine.NO_POINT, GameParamChecker.BuyLotterySkillItem(RARE_SKILL_GACHA, out nShort).m_nResultCord);
		Assert.Equal(cRare.GetPrice() - GameParam.GetTotalPaidPoint(), nShort);

		Assert.Equal(ClientResultDefine.NORMAL_ERROR, GameParamChecker.BuyLotterySkillItem(99, out nShort).m_nResultCord);
	}
}
