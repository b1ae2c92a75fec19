using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Common
{
    /// <summary>
    /// One lock or unlock done by this tool on a gateway: its serial number, the status set and
    /// when it was set.
    /// </summary>
    public class LockingTracker
    {
        public string strSerialNumber = string.Empty;
        public LockStatus enumLockStatus = LockStatus.NOT_SET;
        public DateTime dtLockTime = DateTime.Now;
    }

    /// <summary>
    /// Remembers the locks and unlocks done in this session, so a gateway locked by this tool can
    /// be worked on again without asking for its password while the lock lasts.
    /// </summary>
    public sealed class LockUnLockCommonTracker
    {
        /// <summary>
        /// How long a lock set by this tool lasts when the gateway reports no remaining time.
        /// </summary>
        public const int I_LOCK_INTERVAL_MINUTES = 15;

        private static readonly LockUnLockCommonTracker objInstance = new LockUnLockCommonTracker();

        public List<LockingTracker> lstLockingTracker = new List<LockingTracker>();

        private LockUnLockCommonTracker()
        {
        }

        public static LockUnLockCommonTracker Instance
        {
            get { return objInstance; }
        }

        /// <summary>
        /// Records a lock (true) or an unlock (false) of the gateway now.
        /// </summary>
        public void AddToLockingTracker(string strSerialNumber, bool bLocked)
        {
            lock (lstLockingTracker)
            {
                lstLockingTracker.Add(new LockingTracker
                {
                    strSerialNumber = strSerialNumber,
                    enumLockStatus = bLocked ? LockStatus.LOCKED : LockStatus.UNLOCKED,
                    dtLockTime = DateTime.Now
                });
            }
        }

        /// <summary>
        /// True while the tracked lock still holds: it was a lock, and less time has passed since
        /// it was set than the gateway's reported remaining lock time ("N minute(s)"), or the
        /// default interval when the node gives none.
        /// </summary>
        public bool LockingTracker_WithinInterval(LockingTracker objTracker, WirelessNode wNode)
        {
            if (objTracker == null || objTracker.enumLockStatus != LockStatus.LOCKED)
            {
                return false;
            }
            int iMinutes = I_LOCK_INTERVAL_MINUTES;
            if (wNode != null && wNode.gateOnlyAttributes != null && !string.IsNullOrEmpty(wNode.gateOnlyAttributes.LockTimeRemaining))
            {
                int iReported;
                string strMinutes = wNode.gateOnlyAttributes.LockTimeRemaining.Split(' ')[0];
                if (int.TryParse(strMinutes, out iReported) && iReported > 0)
                {
                    iMinutes = iReported;
                }
            }
            return DateTime.Now.Subtract(objTracker.dtLockTime).TotalMinutes < iMinutes;
        }
    }
}
