/*
 * An operation sent to server code: its type and its named request values.
 */
using UnityEngine;
using System.Collections.Generic;

public class KiiOpBase
{
	public EKIIOP_TYPE										opType;
	public Dictionary<string, object>						requests = new Dictionary<string, object>();
}
