namespace Connection.Protocols.MMS
{

	/// <summary>
	/// Ordinals are significant: namedVariable is 0 and accessControlList 13. last only marks the
	/// end.
	/// </summary>
	public enum BasicObjectClassType             //ObjectClass
    {
		namedVariable,             //ObjectClass
		scatteredAccess,           //ObjectClass
		namedVariableList,         //ObjectClass
		namedType,                 //ObjectClass
		semaphore,                 //ObjectClass
		eventCondition,            //ObjectClass
		eventAction,               //ObjectClass
		eventEnrollment,           //ObjectClass
		journal,                   //ObjectClass
		domain,                    //ObjectClass
		programInvocation,         //ObjectClass
		operatorStation,           //ObjectClass
		dataExchange,              //ObjectClass
		accessControlList,         //ObjectClass
		last
    }

}
