/*
 * Lists IEC 61850 functional constraints and logical node classes, with each node class carrying a
 * fixed integer code and None as 0.
 */
using Connection.Protocols.IEC61850;

namespace Connection.Protocols.IEC61850.Model
{
	/// <summary>
	/// Values follow position, so MX is 1 here but 0 in FunctionalConstraints; convert between the
	/// two enums by name, not by number.
	/// </summary>
	public enum FunctionalConstraint
	{
		ST,
		MX,
		CO,
		SP,
		SV,
		CF,
		DC,
		SG,
		SE,
		EX,
		BR,
		RP,
		LG,
		GO,
		GS,
		MS,
		US,
		XX
	}

	/// <summary>
	/// Every node has an explicit code, running 1 to 97 without gaps; a new node needs 98 or above
	/// unless every later code is renumbered.
	/// </summary>
	public enum LogicalNodeTypeEnum
	{
		None = 0,

		LPHD = 1,
		LLN0 = 2,
		LCCH = 3,
		LGOS = 4,
		LSVS = 5,
		LTIM = 6,
		LTMS = 7,
		LTRK = 8,

		PDIF = 9,
		PDIR = 10,
		PDIS = 11,
		PDOP = 12,
		PDUP = 13,
		PFRC = 14,
		PHAR = 15,
		PHIZ = 16,
		PIOC = 17,
		PMRI = 18,
		PMSS = 19,
		POPF = 20,
		PPAM = 21,
		PSCH = 22,
		PSDE = 23,
		PTEF = 24,
		PTOC = 25,
		PTOF = 26,
		PTOV = 27,
		PTRC = 28,
		PTTR = 29,
		PTUC = 30,
		PTUV = 31,
		PUPF = 32,
		PTUF = 33,
		PVOC = 34,
		PVPH = 35,
		PZSU = 36,

		RDRE = 37,
		RADR = 38,
		RBDR = 39,
		RDRS = 40,
		RBRF = 41,
		RDIR = 42,
		RFLO = 43,
		RPSB = 44,
		RREC = 45,
		RSYN = 46,

		CALH = 47,
		CCGR = 48,
		CILO = 49,
		CPOW = 50,
		CSWI = 51,
		GAPC = 52,
		GGIO = 53,
		GSAL = 54,
		IARC = 55,
		IHMI = 56,
		ITCI = 57,
		ITMI = 58,

		ANCR = 59,
		ARCO = 60,
		ATCC = 61,
		AVCO = 62,
		MDIF = 63,
		MHAI = 64,
		MHAN = 65,
		MMTR = 66,
		MMXN = 67,
		MMXU = 68,
		MSQI = 69,
		MSTA = 70,

		SARC = 71,
		SIMG = 72,
		SIML = 73,
		SPDC = 74,
		XCBR = 75,
		XSWI = 76,
		TCTR = 77,
		TVTR = 78,

		YEFN = 79,
		YLTC = 80,
		YPSH = 81,
		YPTR = 82,

		ZAXN = 83,
		ZBAT = 84,
		ZBSH = 85,
		ZCAB = 86,
		ZCAP = 87,
		ZCON = 88,
		ZGEN = 89,
		ZGIL = 90,
		ZLIN = 91,
		ZMOT = 92,
		ZREA = 93,
		ZRRC = 94,
		ZSAR = 95,
		ZTCF = 96,
		ZTCR = 97
	}
}
