using System;
using System.Collections;
using System.IO;
using UserManagement;

namespace User_Management_Screens
{
	/// <summary>
	/// The screens' one link to storage: users, roles, groups (the Departments of the user
	/// management database) and privileges, read and written through the UserManagement DAOs.
	/// The boolean "With" queries (GetUsersWithRole, GetRolesWithPrvlg) answer whether any were
	/// found; the other calls answer whether they succeeded. Database faults come back as
	/// UserManagementException.
	/// </summary>
	public class CServerHandler
	{
		/// <summary>
		/// The user-management rights of the logged-in user (UserPrivileges keys), shared by all screens.
		/// </summary>
		public static Hashtable g_hashPrivileges = new Hashtable();

		/// <summary>
		/// Everything a privilege can grant: the access-controlled entities, the views and the tool
		/// functions (CEntityInfo, CViewInfo, BRISARIAInfo), filled by the host at log-on.
		/// </summary>
		public ArrayList m_arrLstPrivileges = new ArrayList();

		#region Entities

		public bool GetAllEntitiesbyType(HCM_ENTITY_TYPE enType, ref stNameIdInfo[] arrEntities)
		{
			ArrayList arrNameIds = new ArrayList();
			switch (enType)
			{
				case HCM_ENTITY_TYPE.HCM_USER:
					foreach (User objUser in GlobalMethods.GetAllUsers())
						arrNameIds.Add(NameId(objUser.Id, objUser.LoginName));
					break;
				case HCM_ENTITY_TYPE.HCM_ROLE:
					foreach (Role objRole in GlobalMethods.GetAllRoles())
						arrNameIds.Add(NameId(objRole.Id, objRole.Name));
					break;
				case HCM_ENTITY_TYPE.HCM_PRIVILEGE:
					foreach (Privilege objPrivilege in GlobalMethods.GetAllPrivileges())
						arrNameIds.Add(NameId(objPrivilege.Id, objPrivilege.Name));
					break;
				case HCM_ENTITY_TYPE.HCM_GROUP:
					foreach (Organization objOrganization in new OrganizationManagerMssqlDao().AllOrganizations)
						foreach (Department objDepartment in new OrganizationManagerMssqlDao().GetDepartments(objOrganization.Id))
							arrNameIds.Add(NameId(objDepartment.Id, objDepartment.Name));
					break;
			}
			arrEntities = (stNameIdInfo[])arrNameIds.ToArray(typeof(stNameIdInfo));
			return true;
		}

		public bool DeleteEntity(HCM_ENTITY_TYPE enType, uint uiEntityId)
		{
			switch (enType)
			{
				case HCM_ENTITY_TYPE.HCM_USER:
					return new UserManagerMssqlDao().Delete((int)uiEntityId);
				case HCM_ENTITY_TYPE.HCM_ROLE:
					return new RoleManagerMssqlDao().Delete((int)uiEntityId);
				case HCM_ENTITY_TYPE.HCM_PRIVILEGE:
					return new PrivilegeManagerMssqlDao().Delete((int)uiEntityId);
				default:
					return new DepartmentManagerMssqlDao().Delete((int)uiEntityId);
			}
		}

		#endregion

		#region Users

		public bool GetUser(uint uiUserId, ref stUserInfo stInfo)
		{
			User objUser = new UserManagerMssqlDao().GetUser((int)uiUserId);
			stInfo = new stUserInfo();
			stInfo.iEntityId = (uint)objUser.Id;
			stInfo.bstrLoginName = objUser.LoginName;
			stInfo.bstrFirstName = objUser.FirstName;
			stInfo.bstrMiddleName = objUser.MiddleName;
			stInfo.bstrLastName = objUser.LastName;
			stInfo.bstrPassword = objUser.Password;
			stInfo.bstrEmailId = objUser.EmailId;
			stInfo.bstrAddress1 = objUser.Address1;
			stInfo.bstrAddress2 = objUser.Address2;
			stInfo.bstrCity = objUser.City;
			stInfo.bstrZipCode = objUser.ZipCode;
			stInfo.bstrPhoneNo = objUser.PhoneNo;
			stInfo.iAutoLogOffTimer = objUser.AutoLogOffTimer;
			return true;
		}

		/// <summary>
		/// Adds the user and returns its new id in stInfo.iEntityId. The database keeps no
		/// employee id or designation of its own here: the login name and "User" stand for them.
		/// </summary>
		public bool CreateUser(ref stUserInfo stInfo)
		{
			User objUser = ToUser(stInfo, new User());
			stInfo.iEntityId = (uint)new UserManagerMssqlDao().Add(objUser);
			return true;
		}

		public bool UpdateUser(stUserInfo stInfo)
		{
			UserManagerMssqlDao objDao = new UserManagerMssqlDao();
			return objDao.Update(ToUser(stInfo, objDao.GetUser((int)stInfo.iEntityId)));
		}

		/// <summary>
		/// Sets a new password when the old one is right; false when it is not.
		/// </summary>
		public bool ChangePassword(uint uiUserId, string strNewPassword, string strOldPassword)
		{
			return new UserManagerMssqlDao().ChangePassword((int)uiUserId, strNewPassword, strOldPassword);
		}

		public bool GetRolesofUser(uint uiUserId, ref stNameIdInfo[] arrRoles)
		{
			ArrayList arrNameIds = new ArrayList();
			foreach (Role objRole in new UserManagerMssqlDao().GetRoles((int)uiUserId))
				arrNameIds.Add(NameId(objRole.Id, objRole.Name));
			arrRoles = (stNameIdInfo[])arrNameIds.ToArray(typeof(stNameIdInfo));
			return true;
		}

		public bool GetGroupsofUser(uint uiUserId, ref stNameIdInfo[] arrGroups)
		{
			ArrayList arrNameIds = new ArrayList();
			foreach (Department objDepartment in new UserManagerMssqlDao().GetDepartments((int)uiUserId))
				arrNameIds.Add(NameId(objDepartment.Id, objDepartment.Name));
			arrGroups = (stNameIdInfo[])arrNameIds.ToArray(typeof(stNameIdInfo));
			return true;
		}

		public bool AssociateRoletoUser(uint uiRoleId, uint uiUserId, ref stContradictingPrivilegeInfo[] arrWarnings, ref stContradictingPrivilegeInfo[] arrErrors)
		{
			return new UserManagerMssqlDao().AssociateRole((int)uiUserId, (int)uiRoleId);
		}

		public bool DissociateRolefromUser(uint uiRoleId, uint uiUserId)
		{
			return new UserManagerMssqlDao().DissociateRole((int)uiUserId, (int)uiRoleId);
		}

		/// <summary>
		/// Puts the user in the group; group id 0 (no group chosen or none defined) leaves the user in none.
		/// </summary>
		public bool AssociateUsertoGroup(uint uiUserId, uint uiGroupId, ref stContradictingPrivilegeInfo[] arrWarnings, ref stContradictingPrivilegeInfo[] arrErrors)
		{
			if (uiGroupId == 0)
			{
				return true;
			}
			return new UserManagerMssqlDao().AssociateDepartment((int)uiUserId, (int)uiGroupId);
		}

		public bool GetUsersWithRole(uint uiRoleId, ref stNameIdInfo[] arrUsers)
		{
			ArrayList arrNameIds = new ArrayList();
			foreach (User objUser in new RoleManagerMssqlDao().GetUsers((int)uiRoleId))
				arrNameIds.Add(NameId(objUser.Id, objUser.LoginName));
			arrUsers = (stNameIdInfo[])arrNameIds.ToArray(typeof(stNameIdInfo));
			return arrUsers.Length > 0;
		}

		#endregion

		#region Roles

		/// <summary>
		/// Adds the role (in the first organisation) with its privileges; returns its new id in stRole.iEntityId.
		/// </summary>
		public bool CreateRole(ref stNameIdInfo stRole, int[] arrPrivilegeIds, ref stContradictingPrivilegeInfo[] arrDeleted)
		{
			ArrayList arrOrganizations = new OrganizationManagerMssqlDao().AllOrganizations;
			if (arrOrganizations.Count == 0)
			{
				throw new UserManagementException("CServerHandler >> CreateRole() >> No Organization in the database");
			}
			RoleManagerMssqlDao objDao = new RoleManagerMssqlDao();
			int iRoleId = objDao.Add(new Role(stRole.bstrEntityName, ((Organization)arrOrganizations[0]).Id, null));
			stRole.iEntityId = (uint)iRoleId;
			foreach (int iPrivilegeId in arrPrivilegeIds)
			{
				objDao.AssociatePrivilege(iRoleId, iPrivilegeId);
			}
			return true;
		}

		/// <summary>
		/// Renames the role.
		/// </summary>
		public bool UpdateRole(stNameIdInfo stRole)
		{
			RoleManagerMssqlDao objDao = new RoleManagerMssqlDao();
			Role objRole = objDao.GetRole((int)stRole.iEntityId);
			objRole.Name = stRole.bstrEntityName;
			return objDao.Update(objRole);
		}

		public bool GetRolesWithPrvlg(uint uiPrivilegeId, ref stNameIdInfo[] arrRoles)
		{
			ArrayList arrNameIds = new ArrayList();
			RoleManagerMssqlDao objDao = new RoleManagerMssqlDao();
			foreach (Role objRole in GlobalMethods.GetAllRoles())
				foreach (Privilege objPrivilege in objDao.GetPrivileges(objRole.Id))
					if (objPrivilege.Id == uiPrivilegeId)
						arrNameIds.Add(NameId(objRole.Id, objRole.Name));
			arrRoles = (stNameIdInfo[])arrNameIds.ToArray(typeof(stNameIdInfo));
			return arrRoles.Length > 0;
		}

		#endregion

		#region Privileges

		/// <summary>
		/// The privileges of a role; of a user, those of the user's roles (the database gives
		/// privileges through roles only); a group has none.
		/// </summary>
		public bool GetPrivilegesofEntity(HCM_ENTITY_TYPE enType, uint uiEntityId, ref stPrivilegeInfo[] arrPrivileges)
		{
			ArrayList arrRoleIds = new ArrayList();
			if (enType == HCM_ENTITY_TYPE.HCM_ROLE)
				arrRoleIds.Add((int)uiEntityId);
			else if (enType == HCM_ENTITY_TYPE.HCM_USER)
				foreach (Role objRole in new UserManagerMssqlDao().GetRoles((int)uiEntityId))
					arrRoleIds.Add(objRole.Id);
			ArrayList arrInfos = new ArrayList();
			foreach (int iRoleId in arrRoleIds)
			{
				foreach (Privilege objPrivilege in new RoleManagerMssqlDao().GetPrivileges(iRoleId))
				{
					stPrivilegeInfo stInfo = new stPrivilegeInfo();
					stInfo.iEntityId = (uint)objPrivilege.Id;
					stInfo.bstrEntityName = objPrivilege.Name;
					arrInfos.Add(stInfo);
				}
			}
			arrPrivileges = (stPrivilegeInfo[])arrInfos.ToArray(typeof(stPrivilegeInfo));
			return true;
		}

		/// <summary>
		/// Gives the privilege to a role. Users and groups get privileges only through their role
		/// here: the database has no table for them.
		/// </summary>
		public bool AssociatePrivilege(HCM_ENTITY_TYPE enType, uint uiEntityId, uint uiPrivilegeId, ref stNameIdInfo[] arrAdded, ref stContradictingPrivilegeInfo[] arrContradicting)
		{
			if (enType != HCM_ENTITY_TYPE.HCM_ROLE)
			{
				throw new UserManagementException("CServerHandler >> AssociatePrivilege() >> Privileges are given through the Role; the database keeps none for a " + enType);
			}
			return new RoleManagerMssqlDao().AssociatePrivilege((int)uiEntityId, (int)uiPrivilegeId);
		}

		public bool AssociatePrivilege(HCM_ENTITY_TYPE enType, uint uiEntityId, uint uiPrivilegeId, ref stContradictingPrivilegeInfo[] arrWarnings, ref stContradictingPrivilegeInfo[] arrErrors)
		{
			stNameIdInfo[] arrAdded = null;
			return AssociatePrivilege(enType, uiEntityId, uiPrivilegeId, ref arrAdded, ref arrErrors);
		}

		public bool DeletePrivilegeEntityAssociation(uint uiEntityType, uint uiEntityId, uint uiPrivilegeId)
		{
			if ((HCM_ENTITY_TYPE)uiEntityType != HCM_ENTITY_TYPE.HCM_ROLE)
			{
				throw new UserManagementException("CServerHandler >> DeletePrivilegeEntityAssociation() >> Privileges are given through the Role; the database keeps none for a " + (HCM_ENTITY_TYPE)uiEntityType);
			}
			return new RoleManagerMssqlDao().DissociatePrivilege((int)uiEntityId, (int)uiPrivilegeId);
		}

		/// <summary>
		/// Adds the privilege with its packed details; returns its new id in stInfo.iPrvlgId.
		/// </summary>
		public bool CreatePrivilege(ref stPrvlgNameIdInfo stInfo, byte[] bytDetails)
		{
			stInfo.iPrvlgId = (uint)new PrivilegeManagerMssqlDao().Add(new Privilege(stInfo.strPrvlgName, stInfo.strPrvlgDescription, bytDetails));
			return true;
		}

		public bool UpdatePrivelage(ref stPrvlgNameIdInfo stInfo, byte[] bytDetails)
		{
			Privilege objPrivilege = new Privilege(stInfo.strPrvlgName, stInfo.strPrvlgDescription, bytDetails);
			objPrivilege.Id = (int)stInfo.iPrvlgId;
			return new PrivilegeManagerMssqlDao().Update(objPrivilege);
		}

		/// <summary>
		/// Fills the name, description and packed details of the privilege.
		/// </summary>
		public bool GetOtherPrvlgDetails(uint uiPrivilegeId, ref CPrvlgInfo stInfo)
		{
			Privilege objPrivilege = new PrivilegeManagerMssqlDao().GetPrivilege((int)uiPrivilegeId);
			stInfo.stPrvlgNameID = NameId(objPrivilege.Id, objPrivilege.Name);
			stInfo.strDescription = objPrivilege.Description;
			stInfo.bytPrvlgUIDetails = objPrivilege.UIDetails;
			return true;
		}

		/// <summary>
		/// Packs the privilege details the way UMViewPrvlgDetailsForm reads them: records back to
		/// back, each a type byte (PrivilegeRecordType) and its fields. Entity: code (UInt16),
		/// read, write, raise, subscribe (one byte each), property and event counts (UInt16), then
		/// per property and per event its code (UInt16) and permission (byte). View: code
		/// (UInt16), visible (byte). Tool function: code (UInt16), invoke (byte).
		/// </summary>
		public byte[] EncodePrvlgDetails(CEntityInfo[] arrEntities, CViewInfo[] arrViews, BRISARIAInfo[] arrTFs)
		{
			MemoryStream objStream = new MemoryStream();
			BinaryWriter objWriter = new BinaryWriter(objStream);
			if (arrEntities != null)
			{
				foreach (CEntityInfo stEntity in arrEntities)
				{
					objWriter.Write((byte)PrivilegeRecordType.Entity);
					objWriter.Write(stEntity.iEntityTypeCode);
					objWriter.Write(stEntity.bRead);
					objWriter.Write(stEntity.bWrite);
					objWriter.Write(stEntity.bRaise);
					objWriter.Write(stEntity.bSubscribe);
					ushort iProps = (ushort)(stEntity.stArrProperties == null ? 0 : Math.Min(stEntity.iPropsCount, stEntity.stArrProperties.Length));
					ushort iEvents = (ushort)(stEntity.stArrEvents == null ? 0 : Math.Min(stEntity.iEventsCount, stEntity.stArrEvents.Length));
					objWriter.Write(iProps);
					objWriter.Write(iEvents);
					for (int i = 0; i < iProps; i++)
					{
						objWriter.Write(stEntity.stArrProperties[i].iPropTypeCode);
						objWriter.Write((byte)stEntity.stArrProperties[i].objEnumPropPerm);
					}
					for (int i = 0; i < iEvents; i++)
					{
						objWriter.Write(stEntity.stArrEvents[i].iEventTypeCode);
						objWriter.Write((byte)stEntity.stArrEvents[i].objEnumEventPerm);
					}
				}
			}
			if (arrViews != null)
			{
				foreach (CViewInfo stView in arrViews)
				{
					objWriter.Write((byte)PrivilegeRecordType.View);
					objWriter.Write(stView.iViewTypeCode);
					objWriter.Write(stView.bVisible);
				}
			}
			if (arrTFs != null)
			{
				foreach (BRISARIAInfo stTF in arrTFs)
				{
					objWriter.Write((byte)PrivilegeRecordType.TF);
					objWriter.Write(stTF.iTFTypeCode);
					objWriter.Write(stTF.bInvoke);
				}
			}
			objWriter.Flush();
			return objStream.ToArray();
		}

		/// <summary>
		/// Unpacks what EncodePrvlgDetails packed: a list of CEntityInfo, CViewInfo and
		/// BRISARIAInfo records. Null or empty details give an empty list.
		/// </summary>
		public ArrayList DecodePrvlgDetails(byte[] bytDetails)
		{
			ArrayList arrRecords = new ArrayList();
			if (bytDetails == null)
			{
				return arrRecords;
			}
			BinaryReader objReader = new BinaryReader(new MemoryStream(bytDetails));
			while (objReader.BaseStream.Position < bytDetails.Length)
			{
				switch ((PrivilegeRecordType)objReader.ReadByte())
				{
					case PrivilegeRecordType.Entity:
						CEntityInfo stEntity = new CEntityInfo();
						stEntity.iEntityTypeCode = objReader.ReadUInt16();
						stEntity.stEntityNameIdInfo.iEntityId = stEntity.iEntityTypeCode;
						stEntity.bRead = objReader.ReadBoolean();
						stEntity.bWrite = objReader.ReadBoolean();
						stEntity.bRaise = objReader.ReadBoolean();
						stEntity.bSubscribe = objReader.ReadBoolean();
						stEntity.iPropsCount = objReader.ReadUInt16();
						stEntity.iEventsCount = objReader.ReadUInt16();
						stEntity.stArrProperties = new stPropertyInfo[stEntity.iPropsCount];
						for (int i = 0; i < stEntity.iPropsCount; i++)
						{
							stEntity.stArrProperties[i].iPropTypeCode = objReader.ReadUInt16();
							stEntity.stArrProperties[i].objEnumPropPerm = (PropertyAccessPerm)objReader.ReadByte();
						}
						stEntity.stArrEvents = new stEventInfo[stEntity.iEventsCount];
						for (int i = 0; i < stEntity.iEventsCount; i++)
						{
							stEntity.stArrEvents[i].iEventTypeCode = objReader.ReadUInt16();
							stEntity.stArrEvents[i].objEnumEventPerm = (EventAccessPerm)objReader.ReadByte();
						}
						arrRecords.Add(stEntity);
						break;
					case PrivilegeRecordType.View:
						CViewInfo stView = new CViewInfo();
						stView.iViewTypeCode = objReader.ReadUInt16();
						stView.stViewNameIdInfo.iEntityId = stView.iViewTypeCode;
						stView.bVisible = objReader.ReadByte();
						arrRecords.Add(stView);
						break;
					case PrivilegeRecordType.TF:
						BRISARIAInfo stTF = new BRISARIAInfo();
						stTF.iTFTypeCode = objReader.ReadUInt16();
						stTF.stTFNameIdInfo.iEntityId = stTF.iTFTypeCode;
						stTF.bInvoke = objReader.ReadByte();
						arrRecords.Add(stTF);
						break;
					default:
						throw new UserManagementException("CServerHandler >> DecodePrvlgDetails() >> Unknown privilege record type");
				}
			}
			return arrRecords;
		}

		#endregion

		private static stNameIdInfo NameId(int iId, string strName)
		{
			stNameIdInfo stInfo = new stNameIdInfo();
			stInfo.iEntityId = (uint)iId;
			stInfo.bstrEntityName = strName;
			return stInfo;
		}

		private static User ToUser(stUserInfo stInfo, User objUser)
		{
			objUser.LoginName = stInfo.bstrLoginName;
			if (objUser.EmpId == null)
			{
				objUser.EmpId = stInfo.bstrLoginName;
				objUser.Designation = "User";
			}
			objUser.setName(stInfo.bstrFirstName, stInfo.bstrMiddleName, stInfo.bstrLastName);
			objUser.Password = stInfo.bstrPassword;
			objUser.EmailId = stInfo.bstrEmailId;
			objUser.setAddress(stInfo.bstrAddress1, stInfo.bstrAddress2, stInfo.bstrCity, stInfo.bstrZipCode);
			objUser.PhoneNo = stInfo.bstrPhoneNo;
			objUser.AutoLogOffTimer = stInfo.iAutoLogOffTimer;
			return objUser;
		}
	}
}
