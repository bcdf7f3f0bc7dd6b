namespace Connection.Protocols.ASN_1
{
	/// <summary>
	/// Tag numbers of the universal class (X.680 / X.690). 31 in the low five bits of an identifier
	/// octet says that the tag number follows in later octets.
	/// </summary>
	public enum Asn1BerUniversalTag
	{
		EndOfContent = 0,
		Boolean = 1,
		Integer = 2,
		BitString = 3,
		OctetString = 4,
		Null = 5,
		ObjectIdentifier = 6,
		ObjectDescriptor = 7,
		External = 8,
		Real = 9,
		Enumerated = 10,
		EmbeddedPdv = 11,
		Utf8String = 12,
		RelativeObjectIdentifier = 13,
		Time = 14,
		Reserved15 = 15,
		SequenceAndSequenceOf = 16,
		SetAndSetOf = 17,
		NumericString = 18,
		PrintableString = 19,
		TeletexString = 20,
		VideotexString = 21,
		IA5String = 22,
		UtcTime = 23,
		GeneralizedTime = 24,
		GraphicString = 25,
		VisibleString = 26,
		GeneralString = 27,
		UniversalString = 28,
		CharacterString = 29,
		BmpString = 30,
		ReservedForAddendaToThisRecommendation = 31
	}
}
