/*
 * Cell-side entity call for the account; it adds no remote methods, only its target type.
 */
namespace KBEngine
{
	/*
		entity的cell部分实体调用管理模块
	*/
	public class EntityCellEntityCall_AccountBase : EntityCall
	{
		public EntityCellEntityCall_AccountBase(int eid, string ename) : base(eid, ename)
		{
			type = ENTITYCALL_TYPE.ENTITYCALL_TYPE_CELL;
		}

	}
} // end namespace
