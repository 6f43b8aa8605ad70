/// <summary>
/// Numbers still images 1 to 14 in order; eMAX is 15, one past the last.
/// </summary>
public static class BustupEventStillID {
	public enum EBESTILL {
		eBESTILL_001 = 1,
		eBESTILL_002 = 2,
		eBESTILL_003 = 3,
		eBESTILL_004 = 4,
		eBESTILL_005 = 5,
		eBESTILL_006 = 6,
		eBESTILL_007 = 7,
		eBESTILL_008 = 8,
		eBESTILL_009 = 9,
		eBESTILL_010 = 10,
		eBESTILL_011 = 11,
		eBESTILL_012 = 12,
		eBESTILL_013 = 13,
		eBESTILL_014 = 14,
		eMAX = 15,
	};
}
