/*
 * Operation request. Each instance starts with a fresh GUID opId, an empty operation list and
 * offset 0, and the constructor sets opName.
 */
namespace KiiServerCodeDto
{
	using System.Collections.Generic;
	using System;

	public class Send_ReqOperation : SendBase
	{
		public int					offset		= 0;
		public string				opName		= string.Empty;
		public string				opId		= System.Guid.NewGuid().ToString();
		public List<KiiOpBase>		opList		= new List<KiiOpBase>();

		public Send_ReqOperation(string name)
		{
			opName = name;
		}
	}
}
