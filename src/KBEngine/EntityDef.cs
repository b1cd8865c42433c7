/*
 * Builds, in a static constructor, the client's definition of the Account entity: seven properties
 * keyed by alias, seven client methods keyed by id, and the reader registered for data type 29,
 * which yields a list of mails.
 */
using System;
using System.Collections.Generic;

namespace KBEngine
{
	public class EntityDef
	{
		/// <summary>
		/// Both tables are filled the first time anything touches EntityDef, since the static
		/// constructor runs before the first access to a static field.
		/// </summary>
		public static Dictionary<string, ScriptModule> moduledefs = new Dictionary<string, ScriptModule>();
		public static Dictionary<UInt16, object> id2datatypes = new Dictionary<UInt16, object>();

		static EntityDef()
		{
			ScriptModule pAccountModule = new ScriptModule("Account");
			pAccountModule.usePropertyDescrAlias = true;
			pAccountModule.useMethodDescrAlias = true;
			moduledefs["Account"] = pAccountModule;

			// keyed by alias: onUpdatePropertys reads the alias, then switches on properUtype
			pAccountModule.idpropertys[1] = new Property("position", 40000, false);
			pAccountModule.idpropertys[2] = new Property("direction", 40001, false);
			pAccountModule.idpropertys[3] = new Property("spaceID", 40002, false);
			// The key and the second argument can differ: alias 4 finds dbid, which was
			// constructed with 1.
			pAccountModule.idpropertys[4] = new Property("dbid", 1, true);
			pAccountModule.idpropertys[5] = new Property("mails", 9, true);
			pAccountModule.idpropertys[6] = new Property("mode", 3, true);
			pAccountModule.idpropertys[7] = new Property("nickName", 2, true);

			// client methods, alias == utype
			pAccountModule.idmethods[17] = new Method("onIntDataChanged", 17);
			pAccountModule.idmethods[18] = new Method("onStrDataChanged", 18);
			pAccountModule.idmethods[19] = new Method("onGetIntData", 19);
			pAccountModule.idmethods[20] = new Method("onGetStrData", 20);
			pAccountModule.idmethods[21] = new Method("onchongzhi", 21);
			pAccountModule.idmethods[22] = new Method("print", 22);
			pAccountModule.idmethods[23] = new Method("show", 23);

			id2datatypes[29] = new DATATYPE_AnonymousArray_29();
		}
	}
}
