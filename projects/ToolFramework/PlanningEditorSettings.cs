/*
 * Bundles the image, partition and connection settings with the drawing z-order for the planning
 * editor. The constructor fills the z-order list with five drawing groups in a fixed order. The
 * ZOrderList setter accepts a replacement only when its item count equals the number of names in
 * ZOrderDrawingGroup and throws otherwise. The setters for the three sub-settings store any value,
 * including null.
 */
using System;
using PlanningEditor.DrawLib.Globals;

namespace ToolFramework
{
    public class PlanningEditorSettings
    {
        ImageSettings imageSettings = new ImageSettings();
        PartitionSettings partitionSettings = new PartitionSettings();
        ConnectionSettings connectionSettings = new ConnectionSettings();
        
        UniqueItemList<ZOrderDrawingGroup> zOrderList = new UniqueItemList<ZOrderDrawingGroup>();
        bool enableZOrderSetting = true;

        public PlanningEditorSettings()
        {
            // The groups are added in this order, Image first and SearchFlyout last.
            zOrderList.AddItem(ZOrderDrawingGroup.Image);
            zOrderList.AddItem(ZOrderDrawingGroup.Partition);
            zOrderList.AddItem(ZOrderDrawingGroup.EntityControlFixtureInstance);
            zOrderList.AddItem(ZOrderDrawingGroup.Connection);
            zOrderList.AddItem(ZOrderDrawingGroup.SearchFlyout);
        }

        public bool EnableZOrderSetting
        {
            get { return this.enableZOrderSetting; }
            set { this.enableZOrderSetting = value; }
        }

        public UniqueItemList<ZOrderDrawingGroup> ZOrderList
        {
            get
            {
                return this.zOrderList;
            }
            set
            {
                // Only the count is compared: with five enum names, exactly five items are needed,
                // but which groups they are and their order are not checked. A null value throws
                // NullReferenceException here rather than the "Incomplete" exception.
                if (value.Count==Enum.GetNames(typeof(ZOrderDrawingGroup)).Length)
                {
                    this.zOrderList = value;
                }
                else throw new Exception("Incomplete ZOrderList.");
            }
        }

        public ImageSettings ImageSettings
        {
            get
            {
                return this.imageSettings;
            }
            set
            {
                this.imageSettings = value;
            }
        }

        public PartitionSettings PartitionSettings
        {
            get
            {
                return this.partitionSettings;
            }
            set
            {
                this.partitionSettings = value;
            }
        }

        public ConnectionSettings ConnectionSettings
        {
            get
            {
                return this.connectionSettings;
            }
            set
            {
                this.connectionSettings = value;
            }
        }
    }
}
