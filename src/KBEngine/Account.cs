/*
 * Client-side account entity whose server-called methods re-fire themselves as KBEngine
 * out-events, so UI scripts can subscribe with Event.registerOut, as AdminiManage does for
 * "print".
 */
namespace KBEngine
{
  	using System; 
	using System.Collections.Generic;
	
	// 引用Engine名字空间，方便访问
	using KBEngine;
	
	// Account实体类。
	public class Account : KBEngine.AccountBase
	{	// 构造
		public override void __init__()
		{
			base.__init__();
			// Only the local player's account announces itself through "Accountinit".
			if (isPlayer()) {
				Event.fireOut("Accountinit");
			}
		}
   public override void onStrDataChanged(string arg1,string arg2){Event.fireOut("onStrDataChanged",new object[]{arg1,arg2});}
 public override void onIntDataChanged(string arg1,int arg2){Event.fireOut("onIntDataChanged",new object[]{arg1,arg2});}
 public override void onchongzhi(string arg1,string arg2){Event.fireOut("onchongzhi",new object[]{arg1,arg2});}
 public override void print(string arg1){Event.fireOut("print",new object[]{arg1});}
 /// <summary>
 /// Nickname and dbid changes share one event and drop the old value, so listeners must read the
 /// current properties themselves; the mails and mode events also pass no value.
 /// </summary>
 public override void onNickNameChanged(string oldValue){Event.fireOut("onProChanged");}
 public override void onDbidChanged(UInt64 oldValue){Event.fireOut("onProChanged");}
 public override void onGetIntData(string arg1,int arg2,int arg3){Event.fireOut("onGetIntData",new object[]{arg1,arg2,arg3});}
 public override void onGetStrData(string arg1,string arg2,string arg3){Event.fireOut("onGetStrData",new object[]{arg1,arg2,arg3});}
 public override void onMailsChanged(List<KBEngine.mail> oldValue){Event.fireOut("onMailsChanged");}
 public override void onModeChanged(int oldValue){Event.fireOut("onModeChanged");}
 public override void show(string arg1){Event.fireOut("show",new object[]{arg1});}

	}
} 
