/*
 * Three serializable holders for a device's configuration and battery readings: two configuration
 * sets and a battery record. Each is a bag of enum properties with no logic. Each nested class
 * carries its own [Serializable], because a nested type does not inherit the attribute from its
 * outer class. Every enum property starts at its enum's zero member. For example, Mounting starts
 * as Unknown, but Version starts as _000 rather than Unknown, which is 7.
 */
using System;



namespace Honeywell.WirelessTool.WirelessInterfaces
{
    [Serializable]
    public class AVBaseAttributes
    {
        [Serializable]
        public class AVBaseConfig1
        {
            public AVBaseConfig1()
            {

            }

            /// <summary>
            /// Defaults to false. Nothing here ties it to the enum properties, so it can disagree
            /// with them.
            /// </summary>
            public bool isConfigUnknown { get; set; }

            public AVBaseConfigVersion Version { get; set; }
            public AVBaseConfigAudibleType AudibleType { get; set; }
            public AVBaseConfigModulationHorn ModulationHorn { get; set; }
            public AVBaseConfigModulationChime ModulationChime { get; set; }
            public AVBaseConfigVolumeHorn VolumeHorn { get; set; }
            public AVBaseConfigVolumeChime VolumeChime { get; set; }

        }

        [Serializable]
        public class AVBaseConfig2
        {
            public AVBaseConfig2()
            {

            }
            public bool isConfigUnknown { get; set; }

            public AVBaseConfigWireType WireType { get; set; }
            public AVBaseConfigMounting Mounting { get; set; }
            public AVBaseConfigMagnetTest MagnetTest { get; set; }
            public AVBaseConfigCandelaWall CandelaWall { get; set; }
            public AVBaseConfigCandelaCeiling CandelaCeiling { get; set; }
        }

        [Serializable]
        public class AVBaseBatteryInfo
        {
            public AVBaseBatteryInfo()
            {

            }

            /// <summary>
            /// Until assigned, BatteryStatus reads LowBattery_NoAVBatteries and AlarmStatus reads
            /// CannotBeProvided, since both are their enums' zero members.
            /// </summary>
            public AVBaseBatteryStatus BatteryStatus { get; set; }
            public AVBaseBatteryAlarmStatus AlarmStatus { get; set; }
        }


    }
}
