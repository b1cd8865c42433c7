/*
 * Reads a mail list from a stream: a uint32 count, then each mail's title and content as unicode
 * strings; a count of 0 gives an empty list.
 */
using System;
using System.Collections.Generic;

namespace KBEngine
{
	public class DATATYPE_AnonymousArray_29
	{
		public List<mail> createFromStreamEx(MemoryStream stream)
		{
			UInt32 size = stream.readUint32();
			List<mail> datas = new List<mail>();
			while(size > 0)
			{
				--size;
				mail item = new mail();
				item.title = stream.readUnicode();
				item.content = stream.readUnicode();
				datas.Add(item);
			}
			return datas;
		}
	}
}
