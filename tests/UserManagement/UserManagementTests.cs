/*
 * Exercises users, roles, privileges, organisations and resources against a live database through
 * CServerHandler and the DAO classes. Helpers build records in dependency order: Privilege, then
 * Role (which first makes sure an organisation exists), then User (which creates the user and
 * attaches a role). Ids come back in fields of the ref structs that the handler fills. Every name
 * gets a per-instance tag, so records left by earlier runs or other tests never clash by name.
 * Most tests do not delete everything they make.
 */
using System;
using System.Collections;
using User_Management_Screens;
using UserManagement;
using Xunit;

namespace Tests.UserManagement
{
    /// <summary>
    /// The users, roles, privileges, organisations and resources jobs, through CServerHandler (the screens'
    /// link to storage) and the DAOs, on the MariaDB database tests/db/setup.sh makes.
    /// </summary>
    public class UserManagementTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own handler and
        /// its own tag.
        /// </summary>
        private readonly CServerHandler m_objHandler = new CServerHandler();
        /// <summary>
        /// Eight hex characters of a fresh GUID, appended to every login, role and privilege name
        /// made here.
        /// </summary>
        private readonly string m_strTag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Reuses the first organisation listed, or adds one when none exist, and returns its id.
        /// </summary>
        private int Organization()
        {
            ArrayList arrOrganizations = new OrganizationManagerMssqlDao().AllOrganizations;
            return arrOrganizations.Count > 0 ? ((Organization)arrOrganizations[0]).Id
                : new OrganizationManagerMssqlDao().Add(new Organization("Site", "Main street", "test organisation"));
        }

        private uint Privilege(string strName)
        {
            stPrvlgNameIdInfo stInfo = new stPrvlgNameIdInfo();
            stInfo.strPrvlgName = strName + m_strTag;
            // Three nulls encode an empty detail set; CreatePrivilege writes the new id into
            // stInfo, which is read back below.
            m_objHandler.CreatePrivilege(ref stInfo, m_objHandler.EncodePrvlgDetails(null, null, null));
            return stInfo.iPrvlgId;
        }

        private uint Role(string strName, params uint[] arrPrivileges)
        {
            // Called only so that an organisation exists before the role is created; its id is not
            // used.
            Organization();
            stNameIdInfo stRole = new stNameIdInfo();
            stRole.bstrEntityName = strName + m_strTag;
            stContradictingPrivilegeInfo[] arrDeleted = null;
            // Privilege ids are converted from uint to int for CreateRole; any contradicting
            // privileges it reports in arrDeleted are ignored.
            m_objHandler.CreateRole(ref stRole, Array.ConvertAll(arrPrivileges, p => (int)p), ref arrDeleted);
            return stRole.iEntityId;
        }

        private uint User(string strLogin, uint uiRoleId)
        {
            stUserInfo stUser = new stUserInfo();
            stUser.bstrLoginName = strLogin + m_strTag;
            stUser.bstrFirstName = "Ann";
            stUser.bstrLastName = "Smith";
            stUser.bstrPassword = "secret";
            stUser.bstrCity = "Leeds";
            // The five-minute auto log-off set here is checked later, after an edit, to show that
            // UpdateUser keeps fields it was not given new values for.
            stUser.iAutoLogOffTimer = 5;
            m_objHandler.CreateUser(ref stUser);
            stContradictingPrivilegeInfo[] arrW = null, arrE = null;
            // Warning and error arrays from the association are ignored, so a refused association
            // would surface only in later asserts.
            m_objHandler.AssociateRoletoUser(uiRoleId, stUser.iEntityId, ref arrW, ref arrE);
            return stUser.iEntityId;
        }

        private static bool Lists(stNameIdInfo[] arrInfos, uint uiId)
        {
            // True when any entry carries the id; Array.Exists throws if the handler left the
            // array null.
            return Array.Exists(arrInfos, s => s.iEntityId == uiId);
        }

        [Fact]
        public void UsersAreCreatedListedEditedAndDeleted()
        {
            uint uiRole = Role("Operator", Privilege("Read"));
            uint uiOtherRole = Role("Engineer");
            uint uiUser = User("ann", uiRole);
            User("bob", uiRole);

            stNameIdInfo[] arrUsers = null;
            m_objHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_USER, ref arrUsers);
            Assert.True(Lists(arrUsers, uiUser));

            // Edit: new city, role changed, password reset.
            stUserInfo stUser = new stUserInfo();
            // The full record is reloaded first so that UpdateUser writes every other field back
            // unchanged, with only the city and password replaced.
            m_objHandler.GetUser(uiUser, ref stUser);
            stUser.bstrCity = "York";
            stUser.bstrPassword = "reset-1234";
            Assert.True(m_objHandler.UpdateUser(stUser));
            // The old role is removed before the new one is added, so the user ends up holding
            // exactly one role, asserted as a one-element array.
            Assert.True(m_objHandler.DissociateRolefromUser(uiRole, uiUser));
            stContradictingPrivilegeInfo[] arrW = null, arrE = null;
            Assert.True(m_objHandler.AssociateRoletoUser(uiOtherRole, uiUser, ref arrW, ref arrE));

            // Details.
            stUserInfo stRead = new stUserInfo();
            m_objHandler.GetUser(uiUser, ref stRead);
            stNameIdInfo[] arrRoles = null;
            m_objHandler.GetRolesofUser(uiUser, ref arrRoles);
            Assert.Equal("York", stRead.bstrCity);
            Assert.Equal(5u, stRead.iAutoLogOffTimer);
            // Authenticating with the reset password shows that UpdateUser stored the new
            // password, not just the profile fields.
            Assert.True(new UserManagerMssqlDao().Authenticate((int)uiUser, "reset-1234"));
            Assert.Equal(new[] { uiOtherRole }, Array.ConvertAll(arrRoles, r => r.iEntityId));

            Assert.True(m_objHandler.DeleteEntity(HCM_ENTITY_TYPE.HCM_USER, uiUser));
            m_objHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_USER, ref arrUsers);
            Assert.False(Lists(arrUsers, uiUser));
        }

        [Fact]
        public void AUserWithoutLoginNameIsRefused()
        {
            stUserInfo stUser = new stUserInfo();
            // A login made only of a space counts as missing, and CreateUser throws instead of
            // storing the user.
            stUser.bstrLoginName = " ";
            stUser.bstrFirstName = "Ann";
            stUser.bstrLastName = "Smith";
            stUser.bstrPassword = "secret";
            Assert.Throws<UserManagementException>(() => m_objHandler.CreateUser(ref stUser));
        }

        [Fact]
        public void RolesAreCreatedEditedWithTheirAffectedUsersAndDeleted()
        {
            uint uiRead = Privilege("Read"), uiWrite = Privilege("Write");
            uint uiRole = Role("Supervisor", uiRead);
            uint uiUser = User("carl", uiRole);

            // Edit: rename, swap the privilege; the role's users are the affected ones.
            stNameIdInfo stRole = new stNameIdInfo();
            stRole.iEntityId = uiRole;
            stRole.bstrEntityName = "Lead" + m_strTag;
            Assert.True(m_objHandler.UpdateRole(stRole));
            // The association is removed by the role's entity type code cast to uint, before the
            // write privilege is added in its place.
            Assert.True(m_objHandler.DeletePrivilegeEntityAssociation((uint)HCM_ENTITY_TYPE.HCM_ROLE, uiRole, uiRead));
            stContradictingPrivilegeInfo[] arrW = null, arrE = null;
            Assert.True(m_objHandler.AssociatePrivilege(HCM_ENTITY_TYPE.HCM_ROLE, uiRole, uiWrite, ref arrW, ref arrE));
            stNameIdInfo[] arrAffected = null;
            // Returns true and fills the array while the role has users; carl is expected as the
            // first entry.
            Assert.True(m_objHandler.GetUsersWithRole(uiRole, ref arrAffected));
            Assert.Equal("carl" + m_strTag, arrAffected[0].bstrEntityName);

            // Details.
            stPrivilegeInfo[] arrPrivileges = null;
            m_objHandler.GetPrivilegesofEntity(HCM_ENTITY_TYPE.HCM_ROLE, uiRole, ref arrPrivileges);
            Assert.Equal(new[] { uiWrite }, Array.ConvertAll(arrPrivileges, p => p.iEntityId));
            Assert.Contains(GlobalMethods.GetAllRoles().ToArray(), r => ((Role)r).Name == "Lead" + m_strTag);

            // A role with users is kept by the screens; once free it is deleted.
            m_objHandler.DeleteEntity(HCM_ENTITY_TYPE.HCM_USER, uiUser);
            // With its only user deleted, GetUsersWithRole returns false, and only then is the
            // role deleted.
            Assert.False(m_objHandler.GetUsersWithRole(uiRole, ref arrAffected));
            Assert.True(m_objHandler.DeleteEntity(HCM_ENTITY_TYPE.HCM_ROLE, uiRole));
            stNameIdInfo[] arrRoles = null;
            m_objHandler.GetAllEntitiesbyType(HCM_ENTITY_TYPE.HCM_ROLE, ref arrRoles);
            Assert.False(Lists(arrRoles, uiRole));
        }

        [Fact]
        public void APrivilegeTreeIsPackedStoredAndReadBack()
        {
            // One entity record with one property and one event permission; bWrite is never set,
            // so it must read back false.
            CEntityInfo stEntity = new CEntityInfo();
            stEntity.iEntityTypeCode = 300;
            stEntity.bRead = true;
            stEntity.iPropsCount = 1;
            stEntity.stArrProperties = new[] { new stPropertyInfo { iPropTypeCode = 7, objEnumPropPerm = PropertyAccessPerm.Read } };
            stEntity.iEventsCount = 1;
            stEntity.stArrEvents = new[] { new stEventInfo { iEventTypeCode = 9, objEnumEventPerm = EventAccessPerm.Raise } };
            CViewInfo stView = new CViewInfo { iViewTypeCode = 12, bVisible = 1 };
            BRISARIAInfo stTF = new BRISARIAInfo { iTFTypeCode = 40, bInvoke = 1 };

            stPrvlgNameIdInfo stInfo = new stPrvlgNameIdInfo();
            stInfo.strPrvlgName = "Commission" + m_strTag;
            stInfo.strPrvlgDescription = "commissioning";
            // EncodePrvlgDetails packs the three arrays into the privilege's detail bytes;
            // DecodePrvlgDetails later returns one flat ArrayList in the order entity, view, then
            // the BRISARIAInfo record.
            Assert.True(m_objHandler.CreatePrivilege(ref stInfo, m_objHandler.EncodePrvlgDetails(new[] { stEntity }, new[] { stView }, new[] { stTF })));
            stInfo.strPrvlgDescription = "commissioning and diagnostics";
            // The update relies on the iPrvlgId that CreatePrivilege wrote into stInfo, so both
            // calls must share the same struct.
            Assert.True(m_objHandler.UpdatePrivelage(ref stInfo, m_objHandler.EncodePrvlgDetails(new[] { stEntity }, new[] { stView }, new[] { stTF })));

            CPrvlgInfo stRead = new CPrvlgInfo();
            Assert.True(m_objHandler.GetOtherPrvlgDetails(stInfo.iPrvlgId, ref stRead));
            ArrayList arrRecords = m_objHandler.DecodePrvlgDetails(stRead.bytPrvlgUIDetails);

            Assert.Equal("commissioning and diagnostics", stRead.strDescription);
            Assert.Equal(3, arrRecords.Count);
            CEntityInfo stEntityRead = (CEntityInfo)arrRecords[0];
            Assert.Equal(300, stEntityRead.iEntityTypeCode);
            Assert.True(stEntityRead.bRead && !stEntityRead.bWrite);
            Assert.Equal(PropertyAccessPerm.Read, stEntityRead.stArrProperties[0].objEnumPropPerm);
            Assert.Equal(EventAccessPerm.Raise, stEntityRead.stArrEvents[0].objEnumEventPerm);
            Assert.Equal(12, ((CViewInfo)arrRecords[1]).iViewTypeCode);
            Assert.Equal(40, ((BRISARIAInfo)arrRecords[2]).iTFTypeCode);

            stPrvlgNameIdInfo stNameless = new stPrvlgNameIdInfo();
            // A privilege with no name and no details is refused with UserManagementException.
            Assert.Throws<UserManagementException>(() => m_objHandler.CreatePrivilege(ref stNameless, null));

            // A role holding it keeps it from deletion in the screens.
            uint uiRole = Role("Commissioner", stInfo.iPrvlgId);
            stNameIdInfo[] arrRoles = null;
            // Creating a role that holds the privilege makes GetRolesWithPrvlg return true with
            // that role first.
            Assert.True(m_objHandler.GetRolesWithPrvlg(stInfo.iPrvlgId, ref arrRoles));
            Assert.Equal(uiRole, arrRoles[0].iEntityId);
        }

        [Fact]
        public void ChangePasswordNeedsTheOldPassword()
        {
            uint uiUser = User("dora", Role("Viewer"));
            using (ChangePasswordForm objForm = new ChangePasswordForm(uiUser, m_objHandler))
            {
                // The form's text boxes are set directly and ChangePassword returns an error
                // message, or null on success. The old password must match the one User stored,
                // and the new one must equal its confirmation.
                objForm.m_txtOldPassword.Text = "wrong";
                objForm.m_txtNewPassword.Text = objForm.m_txtConfirmPassword.Text = "new-pass";
                Assert.Equal("The old password is wrong.", objForm.ChangePassword());
                objForm.m_txtOldPassword.Text = "secret";
                objForm.m_txtNewPassword.Text = objForm.m_txtConfirmPassword.Text = "new-pass";
                Assert.Null(objForm.ChangePassword());
            }
            // After the change the new password authenticates and the old one no longer does.
            Assert.True(new UserManagerMssqlDao().Authenticate((int)uiUser, "new-pass"));
            Assert.False(new UserManagerMssqlDao().Authenticate((int)uiUser, "secret"));
        }

        [Fact]
        public void OrganisationsAndResourcesAreKeptAndDeletedWithAllTheyHold()
        {
            OrganizationManagerMssqlDao objOrgDao = new OrganizationManagerMssqlDao();
            int iOrg = objOrgDao.Add(new Organization("Plant" + m_strTag, "Dock road", "second site"));
            ResourceManagerMssqlDao objResDao = new ResourceManagerMssqlDao();
            // The resource, role and department all belong to the new organisation, and the
            // privilege is linked to the resource, so deleting the organisation touches every kind
            // of record it holds.
            int iResource = objResDao.Add(new Resource("Gateway" + m_strTag, 2, iOrg, "radio gateway"));
            uint uiPrivilege = Privilege("Configure");
            Assert.True(objResDao.AssociatePrivilege(iResource, (int)uiPrivilege));
            int iRole = new RoleManagerMssqlDao().Add(new Role("Fitter" + m_strTag, iOrg, null));
            int iDept = new DepartmentManagerMssqlDao().Add(new Department("Field" + m_strTag, iOrg, null, null));

            Assert.Equal("Gateway" + m_strTag, ((Resource)objOrgDao.GetResources(iOrg)[0]).Name);
            Assert.Equal(uiPrivilege, (uint)((Privilege)objResDao.GetPrivileges(iResource)[0]).Id);
            Assert.Single(objOrgDao.GetRoles(iOrg));
            Assert.Single(objOrgDao.GetDepartments(iOrg));

            // Deleting the organisation must also remove its resources, roles and departments, so
            // each list is empty afterwards and the organisation is gone from AllOrganizations.
            Assert.True(objOrgDao.Delete(iOrg));
            Assert.Empty(objOrgDao.GetResources(iOrg));
            Assert.Empty(objOrgDao.GetRoles(iOrg));
            Assert.Empty(objOrgDao.GetDepartments(iOrg));
            Assert.DoesNotContain(objOrgDao.AllOrganizations.ToArray(), o => ((Organization)o).Id == iOrg);
        }

        [Fact]
        public void OrganisationsAndResourcesWithoutDescriptionAreListedAndLoaded()
        {
            OrganizationManagerMssqlDao objOrgDao = new OrganizationManagerMssqlDao();
            // A null description must survive the round trip: it is listed and loaded as null
            // rather than as an empty string.
            int iOrg = objOrgDao.Add(new Organization("Depot" + m_strTag, "Quay side", null));
            int iResource = new ResourceManagerMssqlDao().Add(new Resource("Repeater" + m_strTag, 1, iOrg, null));
            try
            {
                Assert.Contains(objOrgDao.AllOrganizations.ToArray(), o => ((Organization)o).Id == iOrg);
                Assert.Null(objOrgDao.GetOrganization(iOrg).Description);
                Assert.Null(new ResourceManagerMssqlDao().GetResource(iResource).Description);
            }
            finally
            {
                // Deleting the organisation in finally also removes its resource, as the previous
                // test shows.
                objOrgDao.Delete(iOrg);
            }
        }
    }
}
