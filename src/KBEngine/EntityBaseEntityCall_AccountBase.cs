/*
 * Builds and sends remote method calls to the base part of an account entity. Each method asks the
 * inherited newCall for a bundle under the remote method's name, writes its arguments into it in
 * parameter order, then calls sendCall(null) to dispatch it. When newCall returns null the method
 * returns at once, so nothing is written or sent and the caller gets no sign of it. The
 * constructor sets the call type, which is state shared with the inherited EntityCall code.
 */
using System;

namespace KBEngine
{
	/*
		entity的base部分实体调用管理模块
	*/
	public class EntityBaseEntityCall_AccountBase : EntityCall
	{
		/// <summary>
		/// Marks the instance as a base-side call; the inherited members read this type.
		/// </summary>
		public EntityBaseEntityCall_AccountBase(int eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_BASE;
		}

		public void aboutPlayer(UInt64 arg1)
		{
			// The name passed here must match the remote method, and a null bundle silently drops
			// the call.
			KBEngine.Bundle pBundle = newCall("aboutPlayer", 0);
			if(pBundle == null)
				return;
			// The number, order and write method of the values form the message layout, so they
			// must match what the receiver reads.
			pBundle.writeUint64(arg1);
			sendCall(null);
		}

		public void chongzhi(UInt64 arg1, string arg2, string arg3, string arg4)
		{
			KBEngine.Bundle pBundle = newCall("chongzhi", 0);
			if(pBundle == null)
				return;
			// Here the first two values use their own writers while arg3 and arg4 use
			// writeUnicode; swapping any of them changes the bytes sent.
			pBundle.writeUint64(arg1);
			pBundle.writeString(arg2);
			pBundle.writeUnicode(arg3);
			pBundle.writeUnicode(arg4);
			sendCall(null);
		}

		public void deleteIntData(string arg1, string arg2)
		{
			KBEngine.Bundle pBundle = newCall("deleteIntData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			sendCall(null);
		}

		public void deleteIntDatas(string arg1, string arg2)
		{
			KBEngine.Bundle pBundle = newCall("deleteIntDatas", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			sendCall(null);
		}

		public void deleteStrData(string arg1, string arg2)
		{
			KBEngine.Bundle pBundle = newCall("deleteStrData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			sendCall(null);
		}

		public void deleteStrDatas(string arg1, string arg2)
		{
			KBEngine.Bundle pBundle = newCall("deleteStrDatas", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			sendCall(null);
		}

		public void getIntData(string arg1, string arg2)
		{
			KBEngine.Bundle pBundle = newCall("getIntData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			sendCall(null);
		}

		public void getStrData(string arg1, string arg2)
		{
			KBEngine.Bundle pBundle = newCall("getStrData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			sendCall(null);
		}

		public void handle_mail(string arg1, string arg2, string arg3)
		{
			KBEngine.Bundle pBundle = newCall("handle_mail", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeUnicode(arg2);
			pBundle.writeUnicode(arg3);
			sendCall(null);
		}

		public void loadData(string arg1)
		{
			KBEngine.Bundle pBundle = newCall("loadData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			sendCall(null);
		}

		public void saveIntData(string arg1, string arg2, Int32 arg3)
		{
			KBEngine.Bundle pBundle = newCall("saveIntData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			// The third value goes out as a 32-bit signed integer after the two strings.
			pBundle.writeInt32(arg3);
			sendCall(null);
		}

		public void saveStrData(string arg1, string arg2, string arg3)
		{
			KBEngine.Bundle pBundle = newCall("saveStrData", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			pBundle.writeString(arg2);
			pBundle.writeString(arg3);
			sendCall(null);
		}

		public void setGameName(string arg1)
		{
			KBEngine.Bundle pBundle = newCall("setGameName", 0);
			if(pBundle == null)
				return;
			pBundle.writeString(arg1);
			sendCall(null);
		}

		public void setNickName(string arg1)
		{
			KBEngine.Bundle pBundle = newCall("setNickName", 0);
			if(pBundle == null)
				return;
			// The nickname is the only value in this class sent through writeUnicode alone.
			pBundle.writeUnicode(arg1);
			sendCall(null);
		}

		public void test_logout()
		{
			KBEngine.Bundle pBundle = newCall("test_logout", 0);
			if(pBundle == null)
				return;
			// With no arguments the bundle holds only what newCall wrote before it is sent.
			sendCall(null);
		}

		public void test_save()
		{
			KBEngine.Bundle pBundle = newCall("test_save", 0);
			if(pBundle == null)
				return;
			sendCall(null);
		}

	}
} // end namespace
