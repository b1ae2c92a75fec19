/*
 * A named shape type and the shape kinds it supports, each kind mapped to its arguments. ToString
 * gives DisplayName when set, otherwise the object's type name.
 */
using System;
using System.Collections.Generic;

namespace PlanningEditor.DrawLib.Globals
{
    public class ShapeType
    {
        public string TypeID { get; set; }
        public string TypeName { get; set; }
        public string DisplayName { get; set; }

        public override string ToString()
        {
            if (DisplayName != null) return this.DisplayName;
            else return base.ToString();
        }

        // Each Type Can support certain ShapeKinds
        public System.Collections.Generic.IDictionary<ShapeKind, ShapeArgs> SupportedShapes = new Dictionary<ShapeKind, ShapeArgs>();
    }
}
