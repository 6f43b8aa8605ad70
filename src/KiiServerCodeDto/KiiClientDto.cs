/*
 * Declares request and response field sets for server calls, each Send_ type paired with a Recv_
 * type of the same name and built on SendBase or RecvBase. String fields start as string.Empty,
 * and paymentTotal as "0", so they are not null on a fresh instance. The purchase requests also
 * fill platform from KiiUtil.GetPurchasePlatform() when each instance is created. Several
 * responses return the updated paidPoint and paidPointFree pair.
 */
using UnityEngine;
using KiiCorp.Cloud;
using KiiCorp.Cloud.Storage;


namespace KiiServerCodeDto
{
	public class Send_BuyBox : SendBase {
		public EBOX_TYPE boxType;
		public string requestId = string.Empty;
	}

	public class Recv_BuyBox : RecvBase {
		public int paidPoint;
		public int paidPointFree;
	}
	
	public class Send_BuyPaidItem : SendBase {
		public int id;
		public string requestId = string.Empty;
	}

	public class Recv_BuyPaidItem : RecvBase {
		public int paidPoint;
		public int paidPointFree;
	}
	
	/// <summary>
	/// Empty request types carry only what SendBase provides.
	/// </summary>
	public class Send_LoginBonus : SendBase {
	}

	public class Recv_LoginBonus : RecvBase {
		public int loginDays;
	}

	public class Send_RecvAllPresent : SendBase {
	}

	public class Recv_RecvAllPresent : RecvBase {
	}

	public class Send_OpenPresent : SendBase {
		public string requestId = string.Empty;
		
		public string presentObjectId = string.Empty;
	}

	public class Recv_OpenPresent : RecvBase {
		public int paidPoint;
		public int paidPointFree;
	}

	public class Send_GetAppUser : SendBase {
	}

	public class Recv_GetAppUser : RecvBase {
		public int paidPoint;
		public int paidPointFree;
		/// <summary>
		/// paymentTotal is a string that defaults to "0" rather than empty; the same default
		/// appears in both purchase responses.
		/// </summary>
		public string paymentTotal = "0";
	}
	
	public class Send_GetInformation : SendBase {
	}
	
	public class Recv_GetInformation : RecvBase {
		public InfomationUsrd[] infoList;
	};
	
	public class Send_PurchasePaidPointBegin : SendBase {
		public string requestId = string.Empty;
		/// <summary>
		/// The initializer runs for each instance, so the platform value is read when the request
		/// object is constructed.
		/// </summary>
		public EPLATFORM_TYPE platform = KiiUtil.GetPurchasePlatform();
		public string productId = string.Empty;
	}
	
	public class Recv_PurchasePaidPointBegin : RecvBase {
	}

	public class Send_PurchasePaidPointCancel : SendBase {
		public string requestId = string.Empty;
		public EPLATFORM_TYPE platform = KiiUtil.GetPurchasePlatform();
		public string productId = string.Empty;
	}

	public class Recv_PurchasePaidPointCancel : RecvBase {
	}
	
	public class Send_PurchasePaidPoint_Apple : SendBase {
		public string requestId = string.Empty;
		public string encodedReceipt = string.Empty;
		public string price = string.Empty;
	}
	
	public class Recv_PurchasePaidPoint_Apple : RecvBase {
		public int paidPoint;
		public int paidPointFree;
		public string paymentTotal = "0";
	}

	
	public class Send_PurchasePaidPoint_Google : SendBase {
		public string requestId = string.Empty;
		public string signedData = string.Empty;
		public string signature = string.Empty;
		public string price = string.Empty;
	}
	
	public class Recv_PurchasePaidPoint_Google : RecvBase {
		public int paidPoint;
		public int paidPointFree;
		public string paymentTotal = "0";
	}

}
