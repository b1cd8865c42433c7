/*
 * Client-side base for an account entity: it holds the account's replicated fields and turns
 * server messages into field updates and handler calls. onRemoteMethodCall reads a component id
 * and a method id from the stream, looks the method up in the "Account" module definition and
 * passes the decoded arguments to abstract handlers that a subclass must implement.
 * onUpdatePropertys reads property records until the stream is empty, stores each value in its
 * field and raises the matching change callback. callPropertysSetMethods raises those same
 * callbacks for the values already held. The entity-call objects are created and cleared by the
 * base/cell hooks and returned by the getters.
 */
namespace KBEngine
{
using UnityEngine; 
using System; 
using System.Collections.Generic;
using System.IO;
    
public abstract class AccountBase : Entity
{
	/// <summary>
	/// Stays null until onGetBase runs; cellEntityCall is likewise null until onGetCell and is
	/// reset to null by onLoseCell.
	/// </summary>
	public EntityBaseEntityCall_AccountBase baseEntityCall = null;
	public EntityCellEntityCall_AccountBase cellEntityCall = null;
	
	
	/// <summary>
	/// onUpdatePropertys replaces this list with a newly decoded one rather than editing it, so the
	/// reference passed to onMailsChanged still holds the previous contents.
	/// </summary>
	public List<mail> mails = new List<mail>();
	public ulong dbid;
	public string nickName = "";
	public int mode;
    
    public AccountBase():base()
    {
	}
    
	public override void onComponentsEnterworld()
	{
	}
    
	public override void onComponentsLeaveworld()
	{
	}

	public override void onGetBase()
	{
		// Built from this entity's id and className, the same pair used for the cell call below.
		baseEntityCall = new EntityBaseEntityCall_AccountBase(id, className);
	}
	
	public override void onGetCell()
	{
		cellEntityCall = new EntityCellEntityCall_AccountBase(id, className);
	}
	
	public override void onLoseCell()
	{
		// After this, getCellEntityCall returns null until onGetCell runs again.
		cellEntityCall = null;
	}

	public override EntityCall getBaseEntityCall()
	{
		return baseEntityCall;
	}
	
	public override EntityCall getCellEntityCall()
	{
		return cellEntityCall;
	}

	public override void attachComponents()
	{
	}
	
	public override void detachComponents()
	{
	}

	public override void onRemoteMethodCall(MemoryStream stream)
	{
		ScriptModule module = EntityDef.moduledefs["Account"];

		// Both ids default to 0; their width depends on the module's alias flags.
		UInt16 methodUtype = 0, componentPropertyUType = 0;
		// With aliasing on, each id takes one byte, so the header is 2 bytes; with it off, each
		// takes two bytes, so the header is 4.
		if(module.usePropertyDescrAlias)
		{
			componentPropertyUType = stream.readUint8();
		}
		else
		{
			componentPropertyUType = stream.readUint16();
		}
		if(module.useMethodDescrAlias)
		{
			methodUtype = stream.readUint8();
		}
		else
		{
			methodUtype = stream.readUint16();
		}
		
		Method m = null;
		// A component id of 0 means the method belongs to the entity itself. Any other value looks
		// up a component property whose switch has no cases, and the method then returns without
		// reading arguments or calling a handler.
		if(componentPropertyUType == 0)
		{
			m = module.idmethods[methodUtype];
		}
		else
		{
			Property pComponentPropertyDescription = module.idpropertys[componentPropertyUType];
			switch(pComponentPropertyDescription.properUtype)
			{
				default:
					break;
			}
			return;
		}

		// Dispatches on the method's id. Each case reads its arguments in the order the handler
		// takes them, so the reads must match the order in which the server wrote them; for
		// example, id 19 reads a string and then two Int32 values.
		switch(m.methodUtype)
		{
			case 19:
				string onGetIntData_arg1 = stream.readString();
				Int32 onGetIntData_arg2 = stream.readInt32();
				Int32 onGetIntData_arg3 = stream.readInt32();
				onGetIntData(onGetIntData_arg1, onGetIntData_arg2, onGetIntData_arg3);
				break;
			case 20:
				string onGetStrData_arg1 = stream.readString();
				string onGetStrData_arg2 = stream.readString();
				string onGetStrData_arg3 = stream.readString();
				onGetStrData(onGetStrData_arg1, onGetStrData_arg2, onGetStrData_arg3);
				break;
			case 17:
				string onIntDataChanged_arg1 = stream.readString();
				Int32 onIntDataChanged_arg2 = stream.readInt32();
				onIntDataChanged(onIntDataChanged_arg1, onIntDataChanged_arg2);
				break;
			case 18:
				string onStrDataChanged_arg1 = stream.readString();
				string onStrDataChanged_arg2 = stream.readString();
				onStrDataChanged(onStrDataChanged_arg1, onStrDataChanged_arg2);
				break;
			case 21:
				// These three cases decode text with readUnicode instead of readString, which the
				// cases above use; the read must match how the value was encoded.
				string onchongzhi_arg1 = stream.readUnicode();
				string onchongzhi_arg2 = stream.readUnicode();
				onchongzhi(onchongzhi_arg1, onchongzhi_arg2);
				break;
			case 22:
				string print_arg1 = stream.readUnicode();
				print(print_arg1);
				break;
			case 23:
				string show_arg1 = stream.readUnicode();
				show(show_arg1);
				break;
			// For an unknown method id, no arguments are read and no handler runs.
			default:
				break;
		}
	}
	
	public override void onUpdatePropertys(MemoryStream stream)
	{
		ScriptModule module = EntityDef.moduledefs["Account"];
		Dictionary<UInt16, Property> pdatas = module.idpropertys;

		// Each pass consumes one record, a header followed by one value, until no bytes remain.
		while(stream.length() > 0)
		{
			UInt16 properUtype = 0, componentPropertyUType = 0;
			
			// Same width rule as in onRemoteMethodCall, except that here the header holds a
			// component id and a property id.
			if(module.usePropertyDescrAlias)
			{
				componentPropertyUType = stream.readUint8();
				properUtype = stream.readUint8();
			}
			else
			{
				componentPropertyUType = stream.readUint16();
				properUtype = stream.readUint16();
			}
			
			Property pComponentPropertyDescription = null;
			Property pProperty = null;
			if(componentPropertyUType == 0)
			{
				pProperty = pdatas[properUtype];
			}
			else
			{
				pComponentPropertyDescription = pdatas[componentPropertyUType];
				switch(pComponentPropertyDescription.properUtype)
				{
					default:
						break;
				}
				// Returning here stops the loop, so no records after this one in the stream are
				// applied.
				return;
			}
			
			switch(pProperty.properUtype)
			{
				case 1:
					ulong oldval_dbid = dbid;
					dbid = stream.readUint64();
					
					// Base-side properties notify once the entity is inited; all others notify
					// only while it is in the world. Before that, the value is still stored, but
					// no callback runs.
					if(pProperty.isBase())
					{
						if(inited)
							onDbidChanged(oldval_dbid);
					}
					else
					{
						if(inWorld)
							onDbidChanged(oldval_dbid);
					}
					
					break;
				case 40001:
					Vector3 oldval_direction = direction;
					direction = stream.readVector3();
					
					if(pProperty.isBase())
					{
						if(inited)
							onDirectionChanged(oldval_direction);
					}
					else
					{
						if(inWorld)
							onDirectionChanged(oldval_direction);
					}
					
					break;
				case 9:
					List<mail> oldval_mails = mails;
					// Datatype 29 decodes the whole mail list from the stream in one call.
					mails = ((DATATYPE_AnonymousArray_29)EntityDef.id2datatypes[29]).createFromStreamEx(stream);
					
					if(pProperty.isBase())
					{
						if(inited)
							onMailsChanged(oldval_mails);
					}
					else
					{
						if(inWorld)
							onMailsChanged(oldval_mails);
					}
					
					break;
				case 3:
					int oldval_mode = mode;
					mode = stream.readInt32();
					
					if(pProperty.isBase())
					{
						if(inited)
							onModeChanged(oldval_mode);
					}
					else
					{
						if(inWorld)
							onModeChanged(oldval_mode);
					}
					
					break;
				case 2:
					string oldval_nickName = nickName;
					nickName = stream.readUnicode();
					
					if(pProperty.isBase())
					{
						if(inited)
							onNickNameChanged(oldval_nickName);
					}
					else
					{
						if(inWorld)
							onNickNameChanged(oldval_nickName);
					}
					
					break;
				case 40000:
					Vector3 oldval_position = position;
					position = stream.readVector3();
					
					if(pProperty.isBase())
					{
						if(inited)
							onPositionChanged(oldval_position);
					}
					else
					{
						if(inWorld)
							onPositionChanged(oldval_position);
					}
					
					break;
				case 40002:
					// The value for id 40002 is read and discarded so that the next record's
					// header starts at the right byte.
					stream.readUint32();
					break;
				default:
					break;

			}
		};
	}

	public override void callPropertysSetMethods()
	{
		// Every callback below receives the current value as its "old" value, because nothing is
		// changed here before it is called.
		Dictionary<UInt16, Property> pdatas = EntityDef.moduledefs["Account"].idpropertys;

		ulong old_dbid = dbid;
		Property pdbid = pdatas[4];
		
		// A base property fires only when the entity is inited but not yet in the world. A cell
		// property fires while in the world, and if it is owner-only, only when this entity is the
		// player.
		if(pdbid.isBase())
		{
			if(inited && !inWorld)
				onDbidChanged(old_dbid);
		}
		else
		{
			if(inWorld)
			{
				if(pdbid.isOwnerOnly() && isPlayer())
				{
					onDbidChanged(old_dbid);
				}
				else if(!pdbid.isOwnerOnly())
				{
					onDbidChanged(old_dbid);
				}
			}
		}
		Vector3 old_direction = direction;
		Property pdirection = pdatas[2];
		
		if(pdirection.isBase())
		{
			if(inited && !inWorld)
				onDirectionChanged(old_direction);
		}
		else
		{
			if(inWorld)
			{
				if(pdirection.isOwnerOnly() && isPlayer())
				{
					onDirectionChanged(old_direction);
				}
				else if(!pdirection.isOwnerOnly())
				{
					onDirectionChanged(old_direction);
				}
			}
		}
		List<mail> old_mails = mails;
		Property pmails = pdatas[5];
		
		if(pmails.isBase())
		{
			if(inited && !inWorld)
				onMailsChanged(old_mails);
		}
		else
		{
			if(inWorld)
			{
				if(pmails.isOwnerOnly() && isPlayer())
				{
					onMailsChanged(old_mails);
				}
				else if(!pmails.isOwnerOnly())
				{
					onMailsChanged(old_mails);
				}
			}
		}
		int old_mode = mode;
		Property pmode = pdatas[6];
		
		if(pmode.isBase())
		{
			if(inited && !inWorld)
				onModeChanged(old_mode);
		}
		else
		{
			if(inWorld)
			{
				if(pmode.isOwnerOnly() && isPlayer())
				{
					onModeChanged(old_mode);
				}
				else if(!pmode.isOwnerOnly())
				{
					onModeChanged(old_mode);
				}
			}
		}
		string old_nickName = nickName;
		Property pnickName = pdatas[7];
		
		if(pnickName.isBase())
		{
			if(inited && !inWorld)
				onNickNameChanged(old_nickName);
		}
		else
		{
			if(inWorld)
			{
				if(pnickName.isOwnerOnly() && isPlayer())
				{
					onNickNameChanged(old_nickName);
				}
				else if(!pnickName.isOwnerOnly())
				{
					onNickNameChanged(old_nickName);
				}
			}
		}
		Vector3 old_position = position;
		Property pposition = pdatas[1];
		
		if(pposition.isBase())
		{
			if(inited && !inWorld)
				onPositionChanged(old_position);
		}
		else
		{
			if(inWorld)
			{
				if(pposition.isOwnerOnly() && isPlayer())
				{
					onPositionChanged(old_position);
				}
				else if(!pposition.isOwnerOnly())
				{
					onPositionChanged(old_position);
				}
			}
		}
	}
	
	/// <summary>
	/// Empty hooks that a subclass may override; onUpdatePropertys and callPropertysSetMethods pass
	/// them the value held before the update.
	/// </summary>
	public virtual void onDbidChanged(UInt64 oldValue)
	{
	}
	
	public virtual void onMailsChanged(List<mail> oldValue)
	{
	}
	
	public virtual void onModeChanged(Int32 oldValue)
	{
	}
	
	public virtual void onNickNameChanged(string oldValue)
	{
	}
	
	/// <summary>
	/// Called by onRemoteMethodCall with arguments decoded in the order declared here; subclasses
	/// must implement all seven.
	/// </summary>
	public abstract void onGetIntData(string arg1, Int32 arg2, Int32 arg3);
	public abstract void onGetStrData(string arg1, string arg2, string arg3);
	public abstract void onIntDataChanged(string arg1, Int32 arg2);
	public abstract void onStrDataChanged(string arg1, string arg2);
	public abstract void onchongzhi(string arg1, string arg2);
	public abstract void print(string arg1);
	public abstract void show(string arg1);
}

}
