/*
 * Turns the text of one DXF group value into a number and stores it on the object the parser is
 * currently filling. The target depends on two things: the group code passed in and the shared
 * `status` field. ReadFloat2 handles the 210–239 float groups. ReadFloat3 handles the 1010–1059
 * float groups. ReadInt1 handles the integer groups 60–79, which cover colors, flags, counts and
 * table-entry settings; IsColorIndex guards every lookup into `c_table` when a color index becomes
 * a packed ARGB value. Before calling a reader, the caller must set `status` and the matching
 * current object (`curElement`, `curAttrib`, `curVertex`, `curtable`, `curHeaderNode`,
 * `curMlineStyleElement`, `curMlineElement`), because the readers do no null checks. Each reader
 * returns -1 and leaves all state untouched when the text is not a number, and 0 otherwise,
 * including for any (group, status) pair it does not handle.
 */
using System;
using System.Globalization;
using System.Drawing;

namespace DXFImport
{
    public partial class DXFParser
    {
        /// <summary>
        /// Decides whether an index can be used directly with `c_table`: it must be from 0 up to
        /// one less than the table length. A negative index or one equal to or above the length
        /// returns false, and callers then skip the RGB lookup instead of throwing
        /// IndexOutOfRangeException.
        /// </summary>
        private bool IsColorIndex(int index)
        {
            return index >= 0 && index < c_table.Length;
        }
        /// <summary>
        /// Reads one float value for groups 210 to 239. Only 210, 220 and 230 change state: they
        /// write the x, y and z parts of a direction vector on the current entity, attribute or
        /// vertex. The result is 0 after any successful parse, even when nothing was stored, and -1
        /// when the text does not parse.
        /// </summary>
        public int ReadFloat2(int group, string buffer)
        {
            double dvalue = 0.0;
            int retVal = 0;
            try
            {
                // Parsing uses the invariant culture, so "2.5" reads the same on every machine.
                // With this overload thousands separators are allowed, so "1,5" becomes 15 rather
                // than failing. Empty, null-free but non-numeric, or out-of-range text throws and
                // is caught below.
                dvalue = double.Parse(buffer, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (Exception e)
            {
                // On a bad number the method returns at once, before the switch, so no field is
                // touched and the previous value stays in place.
                retVal = -1;
                return retVal;
            }
            switch (group)
            {
                // Group 210 sets the x part. Every entity state in the list, whether it starts
                // with INB or INE, writes to the same `curElement`, so the two families of states
                // are handled identically here.
                case 210:
                    // If `status` matches none of these cases, for example a header or table
                    // state, the parsed value is dropped and the method still returns 0.
                    switch (status)
                    {
                        case states.INBLOCK:
                        case states.INBATTDEF:
                        case states.INBTEXT:
                        case states.INBMTEXT:
                        case states.INBPOINT:
                        case states.INBLINE:
                        case states.INBMLINE:
                        case states.INBCIRCLE:
                        case states.INBELLIPSE:
                        case states.INBARC:
                        case states.INBTRACE:
                        case states.INBSOLID:
                        case states.INBSHAPE:
                        case states.INBINSERT:
                        case states.INBPOLYLINE:
                        case states.INB3DLINE:
                        case states.INB3DFACE:
                        case states.INEATTDEF:
                        case states.INETEXT:
                        case states.INEMTEXT:
                        case states.INEPOINT:
                        case states.INELINE:
                        case states.INEMLINE:
                        case states.INECIRCLE:
                        case states.INEELLIPSE:
                        case states.INEARC:
                        case states.INETRACE:
                        case states.INESOLID:
                        case states.INESHAPE:
                        case states.INEINSERT:
                        case states.INEPOLYLINE:
                        case states.INE3DLINE:
                        case states.INE3DFACE:
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            // The entity's vector is only partly updated here; the y and z parts
                            // come from separate calls for groups 220 and 230, in whatever order
                            // the caller supplies them.
                            curElement.Hochzugrichtung.dxValue = dvalue;
                            break;
                        // Attributes keep their direction in `ExtrusionDirection` rather than
                        // `Hochzugrichtung`, so attribute states need their own branch.
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.ExtrusionDirection.dxValue = dvalue;
                            break;
                        // Vertices keep their own vector on `curVertex`, separate from the owning
                        // entity's vector on `curElement`.
                        case states.INBVERTEX:
                        case states.INEVERTEX:
                            curVertex.Hochzugrichtung.dxValue = dvalue;
                            break;
                    }
                    break;
                // Group 220 sets the y part. It uses exactly the same state grouping and targets
                // as group 210.
                case 220:
                  switch (status)
                    {
                        case states.INBLOCK:
                        case states.INBATTDEF:
                        case states.INBTEXT:
                        case states.INBMTEXT:
                        case states.INBPOINT:
                        case states.INBLINE:
                        case states.INBMLINE:
                        case states.INBCIRCLE:
                        case states.INBELLIPSE:
                        case states.INBARC:
                        case states.INBTRACE:
                        case states.INBSOLID:
                        case states.INBSHAPE:
                        case states.INBINSERT:
                        case states.INBPOLYLINE:
                        case states.INB3DLINE:
                        case states.INB3DFACE:
                        case states.INEATTDEF:
                        case states.INETEXT:
                        case states.INEMTEXT:
                        case states.INEPOINT:
                        case states.INELINE:
                        case states.INEMLINE:
                        case states.INECIRCLE:
                        case states.INEELLIPSE:
                        case states.INEARC:
                        case states.INETRACE:
                        case states.INESOLID:
                        case states.INESHAPE:
                        case states.INEINSERT:
                        case states.INEPOLYLINE:
                        case states.INE3DLINE:
                        case states.INE3DFACE:
						case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            curElement.Hochzugrichtung.dyValue = dvalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.ExtrusionDirection.dyValue = dvalue;
                            break;
                        case states.INBVERTEX:
                        case states.INEVERTEX:
                            curVertex.Hochzugrichtung.dyValue = dvalue;
                            break;

                    }
                    break;
                // Group 230 sets the z part. The attribute and vertex branches are listed in a
                // different order than for 210 and 220, but because the cases do not overlap the
                // result is the same.
                case 230:
                    switch (status)
                    {
                        case states.INBLOCK:
                        case states.INBATTDEF:
                        case states.INBTEXT:
                        case states.INBMTEXT:
                        case states.INBPOINT:
                        case states.INBLINE:
                        case states.INBMLINE:
                        case states.INBCIRCLE:
                        case states.INBELLIPSE:
                        case states.INBARC:
                        case states.INBTRACE:
                        case states.INBSOLID:
                        case states.INBSHAPE:
                        case states.INBINSERT:
                        case states.INBPOLYLINE:
                        case states.INB3DLINE:
                        case states.INB3DFACE:
                        case states.INEATTDEF:
                        case states.INETEXT:
                        case states.INEMTEXT:
                        case states.INEPOINT:
                        case states.INELINE:
                        case states.INEMLINE:
                        case states.INECIRCLE:
                        case states.INEELLIPSE:
                        case states.INEARC:
                        case states.INETRACE:
                        case states.INESOLID:
                        case states.INESHAPE:
                        case states.INEINSERT:
                        case states.INEPOLYLINE:
                        case states.INE3DLINE:
                        case states.INE3DFACE:
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            curElement.Hochzugrichtung.dZvalue = dvalue;
                            break;
                        case states.INBVERTEX:
                        case states.INEVERTEX:
                            curVertex.Hochzugrichtung.dZvalue = dvalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.ExtrusionDirection.dZvalue = dvalue;
                            break;
                    }
                    break;
                // Groups 231 to 239 are accepted and parsed, so a malformed value still yields -1,
                // but a valid value is discarded and the method returns 0.
                case 231:
                    break;
                case 232:
                    break;
                case 233:
                    break;
                case 234:
                    break;
                case 235:
                    break;
                case 236:
                    break;
                case 237:
                    break;
                case 238:
                    break;
                case 239:
                    break;

            }
            // Reaching this point means the parse succeeded, so the value is always 0 here,
            // whatever the group and state.
            return retVal;
        }

        /// <summary>
        /// Reads one float value for groups 1010 to 1059. Parsing works exactly as in ReadFloat2,
        /// but no branch in this method assigns anything. Its only visible effect is the return
        /// value: -1 for text that is not a number, otherwise 0.
        /// </summary>
        public int ReadFloat3(int group, string buffer)
        {
            int retVal = 0;
            double dvalue;
            try
            {
                // The invariant-culture parse has the same rules as in ReadFloat2, including
                // accepting a comma as a thousands separator.
                dvalue = double.Parse(buffer, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (Exception e)
            {
                retVal = -1;
                return retVal;
            }
            // Each case either breaks straight away or switches on `status` and then breaks. No
            // path stores `dvalue`, so the state of the parser is the same after the call as
            // before it.
            switch (group)
            {
                // Groups 1010, 1020 and 1030 are matched only for the two viewport states; any
                // other state falls out of the inner switch in the same way.
                case 1010:
                    switch (status)
                    {
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                            break;
                    }
                    break;
                case 1020:
                    switch (status)
                    {
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                            break;
                    }
                    break;
                case 1030:
                    switch (status)
                    {
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                            break;
                    }
                    break;
                // Group 1040 is matched for the dimension-style state as well as the viewport
                // states, and groups 1041 to 1046 only for the dimension-style state.
                case 1040:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                            break;
                    }
                    break;
                case 1041:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            break;
                    }
                    break;
                case 1042:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            break;
                    }
                    break;
                case 1043:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            break;
                    }
                    break;
                case 1044:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            break;
                    }
                    break;
                case 1045:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            break;
                    }
                    break;
                case 1046:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            break;
                    }
                    break;
                // Groups 1047 to 1059 are matched without looking at the state at all, and they
                // too end with a return of 0.
                case 1047:
                    break;
                case 1048:
                    break;
                case 1049:
                    break;
                case 1050:
                    break;
                case 1051:
                    break;
                case 1052:
                    break;
                case 1053:
                    break;
                case 1054:
                    break;
                case 1055:
                    break;
                case 1056:
                    break;
                case 1057:
                    break;
                case 1058:
                    break;
                case 1059:
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Reads one integer value and routes it by group code and `status` to a field on the
        /// current entity, attribute, vertex, header node or table entry. Group 62, the color
        /// group, gets the most work: it stores the color number, a by-layer flag and, when the
        /// index lies inside `c_table`, a packed ARGB value. The other groups store the number
        /// unchanged. Returns -1 if the text is not an integer and 0 otherwise.
        /// </summary>
        public int ReadInt1(int group, string buffer)
        {
            int ivalue = 0;
            int rawvalue = 0;
            int retVal = 0;
            int rgbcolorno;
            try
            {
                // `int.Parse` without a format provider uses the current culture and the default
                // integer style. Surrounding whitespace and a leading sign are accepted, but
                // "1.0", an empty string or a value beyond the `int` range throws, and the catch
                // below turns that into -1.
                ivalue = int.Parse(buffer);
                // The signed original is kept in `rawvalue` because the color branch replaces
                // `ivalue` with its absolute value. The layer branches still need the sign to tell
                // whether the layer is on or off.
                rawvalue = ivalue;
            }
            catch (Exception e)
            {
                retVal = -1;
                return retVal;
            }
            switch (group)
            {
                // Group 62 is a color index. A negative number stands for the same color with its
                // layer switched off, so the magnitude becomes the color and the sign is read
                // separately from `rawvalue`.
                case 62:
                    rgbcolorno = -1;
                    // Example: an input of "-5" leaves `rawvalue` at -5 and sets `ivalue` to 5.
                    // The color branches then see 5 and the layer branches see the minus sign.
                    if (ivalue < 0)
                    {
                        ivalue = -ivalue;
                    }
                    switch (status)
                    {
                        // In the header the absolute color number is stored as a plain integer on
                        // the current header node; no RGB value is derived there.
                        case states.INHEADER:
                            curHeaderNode.Data.iIntValue = ivalue;
                            break;
                        case states.INBLOCK:
                        case states.INBATTDEF:
                        case states.INBTEXT:
                        case states.INBMTEXT:
                        case states.INBPOINT:
                        case states.INBLINE:
                        case states.INBMLINE:
                        case states.INBCIRCLE:
                        case states.INBELLIPSE:
                        case states.INBARC:
                        case states.INBTRACE:
                        case states.INBSOLID:
                        case states.INBSHAPE:
                        case states.INBINSERT:
                        case states.INBPOLYLINE:
                        case states.INB3DLINE:
                        case states.INB3DFACE:
                        case states.INEATTDEF:
                        case states.INETEXT:
                        case states.INEMTEXT:
                        case states.INEPOINT:
                        case states.INELINE:
                        case states.INEMLINE:
                        case states.INECIRCLE:
                        case states.INEELLIPSE:
                        case states.INEARC:
                        case states.INETRACE:
                        case states.INESOLID:
                        case states.INESHAPE:
                        case states.INEINSERT:
                        case states.INEPOLYLINE:
                        case states.INE3DLINE:
                        case states.INE3DFACE:
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            // For entity states the absolute index goes into `iColorNumber` first,
                            // and the by-layer flag and RGB value are then derived from it.
                            curElement.iColorNumber = ivalue;
                            // Both 0 and the `COLORLAYER` constant make the entity follow its
                            // layer's color. Any other value sets the flag to false, so a later
                            // group 62 for the same entity overwrites an earlier choice.
                            if ((ivalue == COLORLAYER) || (ivalue == 0))
                            {
                                curElement.bColorByLayer = true;
                            }
                            else
                            {
                                curElement.bColorByLayer = false;
                            }
                            if (rgbcolorno == -1)
                            {
                                // The RGB value is looked up only when the index lies inside
                                // `c_table`. Example: an index of 5 stores `Color.FromArgb` of
                                // entry 5's red, green and blue channels packed by `ToArgb`. An
                                // index past the table leaves `iRgbColorNumber` at whatever it
                                // held before.
                                if (IsColorIndex(ivalue))
                                {
                                    curElement.iRgbColorNumber = Color.FromArgb(c_table[ivalue].iRedno,
                                                                            c_table[ivalue].iGreenno,
                                                                            c_table[ivalue].iBlueno).ToArgb();
                                }
                            }
                            else
                            {
                                curElement.iRgbColorNumber = rgbcolorno;
                            }
                            break;
                        // In the `INLAYER` state only the on/off status is recorded, taken from
                        // the sign of the raw value; the color number itself is not stored here.
                        case states.INLAYER:
                            if (rawvalue < 0)
                            {
                                curtable.Entry.Layer.bLayerONOFFStatus = false;
                            }
                            else
                            {
                                curtable.Entry.Layer.bLayerONOFFStatus = true;
                            }
                            break;

                        // A layer table entry stores its color number, an RGB value and its on/off
                        // status. All three come from a single group 62 value.
                        case states.INDLAYER:
                            curtable.Entry.Layer.iColorNumber = ivalue;
                            // Unlike the entity branch, index 0 is excluded here, and an
                            // out-of-range index resets the RGB value to 0 instead of leaving the
                            // old one. Example: "-7" stores color 7, the RGB value of
                            // `c_table[7]`, and marks the layer off.
                            if (ivalue > 0 && IsColorIndex(ivalue))
                            {
                                curtable.Entry.Layer.iRgbColorNumber = Color.FromArgb(c_table[ivalue].iRedno,
                                                                                    c_table[ivalue].iGreenno,
                                                                                    c_table[ivalue].iBlueno).ToArgb();
                            }
                            else
                            {
                                curtable.Entry.Layer.iRgbColorNumber = 0;
                            }
                            // A negative raw value means the layer is off. Zero or a positive
                            // value means on, so a color of 0 counts as switched on.
                            if (rawvalue < 0)
                            {
                                curtable.Entry.Layer.bLayerONOFFStatus = false;
                            }
                            else
                            {
                                curtable.Entry.Layer.bLayerONOFFStatus = true;
                            }
                            break;

                        // Attributes store the color number first and then the RGB value. The
                        // by-layer flag is computed last, so the order of these writes does not
                        // change the result.
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iColorNumber = ivalue;
                            // Here the RGB lookup runs for any index inside the table, including 0
                            // and `COLORLAYER` when that is in range. It is not tied to the
                            // by-layer decision as it is for vertices.
                            if (IsColorIndex(ivalue))
                            {
                                curAttrib.iRgbColor = Color.FromArgb(c_table[ivalue].iRedno,
                                                                    c_table[ivalue].iGreenno,
                                                                    c_table[ivalue].iBlueno).ToArgb();
                            }
                            if ((ivalue == COLORLAYER) || (ivalue == 0))
                            {
                                curAttrib.bColorByLayer = true;
                            }
                            else
                            {
                                curAttrib.bColorByLayer = false;
                            }
                            break;

                        // For vertices the RGB value is looked up only when the color is not
                        // by-layer. A by-layer vertex keeps whatever `iRgbColor` it already had.
                        case states.INBVERTEX:
                        case states.INEVERTEX:
                            if ((ivalue == COLORLAYER) || (ivalue == 0))
                            {
                                curVertex.bColorByLayer = true;
                            }
                            else
                            {
                                curVertex.bColorByLayer = false;

                                if (IsColorIndex(ivalue))
                                {
                                    curVertex.iRgbColor = Color.FromArgb(c_table[ivalue].iRedno,
                                                                        c_table[ivalue].iGreenno,
                                                                        c_table[ivalue].iBlueno).ToArgb();
                                }
                            }
                            // The color number is stored after the flag and RGB value. Since
                            // nothing above reads `curVertex.iColorNumber`, the order makes no
                            // difference to the outcome.
                            curVertex.iColorNumber = ivalue;
                            break;
                        // A multiline style carries both its own fill color and per-element
                        // colors. `bMlineStyleElementOffset` decides which of the two receives
                        // this group 62 value.
                        case states.INMLINESTYLE:
                            // While the flag is false, the value goes to the style's fill color.
                            // Once it is true, the value goes to the style element currently held
                            // in `curMlineStyleElement`.
                            if (!bMlineStyleElementOffset)
                            {
                                curtable.Entry.Mlinestyle.iFillcolor = ivalue;
                                if ((ivalue == COLORLAYER) || (ivalue == 0))
                                {
                                    // On this path the by-layer flag is only ever set to true, and
                                    // in that case no RGB lookup is made. A value that is not
                                    // by-layer leaves the flag as it was and fills `iFillRgbColor`
                                    // when the index is valid.
                                    curtable.Entry.Mlinestyle.bColorByLayer = true;
                                }
                                else if (IsColorIndex(ivalue))
                                {
                                    curtable.Entry.Mlinestyle.iFillRgbColor = Color.FromArgb(c_table[ivalue].iRedno,
                                                                        c_table[ivalue].iGreenno,
                                                                        c_table[ivalue].iBlueno).ToArgb();
                                }
                            }
                            else
                            {
                                // The element branch follows the same rule as the fill branch:
                                // by-layer sets the flag, and otherwise a valid index sets
                                // `iEleRgbColor`.
                                curMlineStyleElement.iEleColor = ivalue;
                                if ((ivalue == COLORLAYER) || (ivalue == 0))
                                {
                                    curMlineStyleElement.bColorByLayer = true;
                                }
                                else if (IsColorIndex(ivalue))
                                {
                                    curMlineStyleElement.iEleRgbColor = Color.FromArgb(c_table[ivalue].iRedno,
                                                                        c_table[ivalue].iGreenno,
                                                                        c_table[ivalue].iBlueno).ToArgb();
                                }
                            }
                            break;
                    }
                    break;
                // For group 66 the value is stored as given on an insert (`iAttributesFollow`) or
                // a polyline (`iScheitelpkte`). Attribute states consume the value without storing
                // it.
                case 66:
                    switch (status)
                    {
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            break;
                        case states.INBINSERT:
                        case states.INEINSERT:
                            curElement.Data.Insert.iAttributesFollow = ivalue;
                            break;
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                            curElement.Data.Polyline.iScheitelpkte = ivalue;
                            break;
                    }
                    break;
                // Group 67 is copied to `iModorpap` for every entity state and for attributes. In
                // the dimension-style state the same code fills `iBemfarm` instead, so the meaning
                // of a group depends on `status`.
                case 67:
                    switch (status)
                    {
                        case states.INBLOCK:
                        case states.INBATTDEF:
                        case states.INBTEXT:
                        case states.INBMTEXT:
                        case states.INBPOINT:
                        case states.INBLINE:
                        case states.INBMLINE:
                        case states.INBCIRCLE:
                        case states.INBELLIPSE:
                        case states.INBARC:
                        case states.INBTRACE:
                        case states.INBSOLID:
                        case states.INBSHAPE:
                        case states.INBINSERT:
                        case states.INBPOLYLINE:
                        case states.INB3DLINE:
                        case states.INB3DFACE:
                        case states.INEATTDEF:
                        case states.INETEXT:
                        case states.INEMTEXT:
                        case states.INEPOINT:
                        case states.INELINE:
                        case states.INEMLINE:
                        case states.INECIRCLE:
                        case states.INEELLIPSE:
                        case states.INEARC:
                        case states.INETRACE:
                        case states.INESOLID:
                        case states.INESHAPE:
                        case states.INEINSERT:
                        case states.INEPOLYLINE:
                        case states.INE3DLINE:
                        case states.INE3DFACE:
                        case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            curElement.iModorpap = ivalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iModorpap = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemfarm = ivalue;
                            break;
                    }
                    break;
                // Group 68 is ignored for viewport entities and otherwise goes to a
                // dimension-style field or to the viewport table entry's `iStatusfield`.
                case 68:
                    switch (status)
                    {
						case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemfarh = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iStatusfield = ivalue;
                            break;
                    }
                    break;
                // Group 69 follows the same pattern as 68: viewport entities drop it, while
                // dimension styles store it in `iBemfart` and viewport table entries in `id`.
                case 69:
                    switch (status)
                    {
						case states.INEVIEWPORT:
                        case states.INBVIEWPORT:
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemfart = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.id = ivalue;
                            break;
                    }
                    break;
                // Group 70 is the most widely shared flag group. Each kind of entity or table
                // entry has its own target field, and only the header branch does more than store
                // the number.
                case 70:
                    switch (status)
                    {
                        case states.INHEADER:
                            curHeaderNode.Data.iIntValue = ivalue;
                            // `string.Compare` is case-sensitive, so only the exact name
                            // "$INSUNITS" on the current header node also records the drawing
                            // unit. Any other header variable just gets `iIntValue`.
                            if (string.Compare(curHeaderNode.strVarName,"$INSUNITS") == 0)
                            {
                                curHeaderNode.Data.iDrawingUnit = ivalue;
                                // The unit is copied to the parser-wide `m_iDrawingUnit` as well
                                // as to the header node, so it stays available after
                                // `curHeaderNode` moves on to another variable.
                                m_iDrawingUnit = ivalue;
                            }
                            break;
                        // Only `INBLOCK` is handled for blocks. It writes the block flags into
                        // `curElement`, the same object the entity states use.
                        case states.INBLOCK:
                            curElement.Data.Block.iBlockflags = ivalue;
                            break;
                        case states.INBVERTEX:
                        case states.INEVERTEX:
                            curVertex.iScheitelflg = ivalue;
                            break;
                        case states.INBINSERT:
                        case states.INEINSERT:
                            curElement.Data.Insert.iCntColons = ivalue;
                            break;
                        case states.INBATTDEF:
                        case states.INEATTDEF:
                            curElement.Data.Attdef.iAttribFlag = ivalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iAttribFlag = ivalue;
                            break;
                        // Old-style and lightweight polylines share the `Polyline` data, so all
                        // four polyline states write the same `iPolylineflg`.
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                        case states.INBLWPOLYLINE:
                        case states.INELWPOLYLINE:
                            curElement.Data.Polyline.iPolylineflg = ivalue;
                            break;
                        case states.INBMLINE:
                        case states.INEMLINE:
                            curElement.Data.MLine.iJustification = ivalue;
                            break;
                        case states.INB3DFACE:
                        case states.INE3DFACE:
                            curElement.Data.Dface3.iFlags = ivalue;
                            break;
                        case states.INDLTYPE:
                            curtable.Entry.Ltype.iTabentryFlgs = ivalue;
                            break;
                        case states.INDVIEW:
                            curtable.Entry.View.iTabentryflgs = ivalue;
                            break;
                        case states.INDLAYER:
                            curtable.Entry.Layer.iTabentryFlgs = ivalue;
                            break;
                        case states.INDSTYLE:
                            curtable.Entry.Style.iTabEntryFlgs = ivalue;
                            break;
                        case states.INDUCS:
                            curtable.Entry.Ucs.iTabentryflgs = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iTabentryflgs = ivalue;
                            break;
                        case states.INDAPPID:
                            curtable.Entry.Appid.iFlagvalue = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iFlagvalue = ivalue;
                            break;
                        case states.INMLINESTYLE:
                            curtable.Entry.Mlinestyle.iFlag = ivalue;
                            break;
                    }
                    break;
                // Group 71 is spread across text, insert, attribute, polyline, multiline and table
                // states. Each case stores the raw integer in the field kept for that state.
                case 71:
                    switch (status)
                    {
                        case states.INBTEXT:
                        case states.INETEXT:
                            curElement.Data.Text.iGenerateFlg = ivalue;
                            break;
                        case states.INBMTEXT:
                        case states.INEMTEXT:
                            curElement.Data.MText.iGenerateFlg = ivalue;
                            break;
                        case states.INBINSERT:
                        case states.INEINSERT:
                            curElement.Data.Insert.iCntRows = ivalue;
                            break;
                        case states.INBATTDEF:
                        case states.INEATTDEF:
                            curElement.Data.Attdef.iTextFlag = ivalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iTextFlag = ivalue;
                            break;
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                            curElement.Data.Polyline.iM_scheitel = ivalue;
                            break;
                        case states.INBMLINE:
                        case states.INEMLINE:
                            curElement.Data.MLine.iFlag = ivalue;
                            break;
                        case states.INDSTYLE:
                            curtable.Entry.Style.iTextGenerateFlags = ivalue;
                            break;
                        case states.INDVIEW:
                            curtable.Entry.View.iViewmode = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iViewmode = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemtol = ivalue;
                            break;
                        case states.INMLINESTYLE:
                            curtable.Entry.Mlinestyle.iElementCount = ivalue;
                            break;
                    }
                    break;
                // Group 72 goes to the text and attribute horizontal placement fields, polyline
                // and multiline counts, and line-type, viewport and dimension-style fields.
                case 72:
                    switch (status)
                    {
                        case states.INBTEXT:
                        case states.INETEXT:
                            curElement.Data.Text.iAdjusttyp = ivalue;
                            break;
                        case states.INBMTEXT:
                        case states.INEMTEXT:
                            curElement.Data.MText.iAdjusttyp = ivalue;
                            break;
                        case states.INBATTDEF:
                        case states.INEATTDEF:
                            curElement.Data.Attdef.iHorizontalJustification = ivalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iHorizontalJustification = ivalue;
                            break;
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                            curElement.Data.Polyline.iN_scheitel = ivalue;
                            break;
                        case states.INBMLINE:
                        case states.INEMLINE:
                            curElement.Data.MLine.iVerticesCount = ivalue;
                            break;
                        case states.INDLTYPE:
                            curtable.Entry.Ltype.iAdjustCode = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iKreiszoomprozent = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemgre = ivalue;
                            break;
                    }
                    break;
                // For multilines, group 73 sets `iElementCount` on the entity. For a multiline
                // style the element count comes from group 71 instead.
                case 73:
                    switch (status)
                    {
                        case states.INBTEXT:
                        case states.INETEXT:
                            curElement.Data.Text.iAdjustTypeVert = ivalue;
                            break;
                        case states.INBMTEXT:
                        case states.INEMTEXT:
                            curElement.Data.MText.iAdjusttypeVert = ivalue;
                            break;
                        case states.INBATTDEF:
                        case states.INEATTDEF:
                            curElement.Data.Attdef.iFieldLength = ivalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iFieldLength = ivalue;
                            break;
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                            curElement.Data.Polyline.iM_dichte = ivalue;
                            break;
                        case states.INBMLINE:
                        case states.INEMLINE:
                            curElement.Data.MLine.iElementCount = ivalue;
                            break;
                        case states.INDLTYPE:
                            curtable.Entry.Ltype.iNumbofstroke_elem = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iFastzoom = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemtih = ivalue;
                            break;
                    }
                    break;
                // Group 74 sets the vertical justification for attributes and a density value for
                // polylines. For multilines it also starts a new parameter list.
                case 74:
                    switch (status)
                    {
                        case states.INBATTDEF:
                        case states.INEATTDEF:
                            curElement.Data.Attdef.iVerticalJustification = ivalue;
                            break;
                        case states.INBATTRIB:
                        case states.INEATTRIB:
                            curAttrib.iVerticalJustification = ivalue;
                            break;
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                            curElement.Data.Polyline.iN_dichte = ivalue;
                            break;
                        case states.INBMLINE:
                        case states.INEMLINE:
                            // `Append_Melement_In_Mvertexentity` is called before the count is
                            // stored, so `iParameterCount` lands on whatever `curMlineElement` is
                            // after that call. `curparamcount` is set back to 0 together with the
                            // new count.
                            Append_Melement_In_Mvertexentity();
                            curMlineElement.iParameterCount = ivalue;
                            curparamcount = 0;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iFang_on_off = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemtah = ivalue;
                            break;
                    }
                    break;
                // For multilines, group 75 sets the area-parameter count and resets
                // `curareaparamcount`. It makes no append call, so it writes to `curMlineElement`
                // as it stands, normally the element set up by the group 74 before it.
                case 75:
                    switch (status)
                    {
                        case states.INBMLINE:
                        case states.INEMLINE:
                            curMlineElement.iAreaParameterCount = ivalue;
                            curareaparamcount = 0;
                            break;
                        case states.INBPOLYLINE:
                        case states.INEPOLYLINE:
                            curElement.Data.Polyline.iOberfltype = ivalue;
                            break;
                        case states.INDVPORT:
                            curtable.Entry.Vport.iUcs_symbol = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemh1u = ivalue;
                            break;
                    }
                    break;
                // Groups 76, 77 and 78 are meaningful only for viewport table entries and
                // dimension styles. In any other state the value is parsed and dropped.
                case 76:
                    switch (status)
                    {
                        case states.INDVPORT:
                            curtable.Entry.Vport.iRaster_on_off = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemh2u = ivalue;
                            break;
                    }
                    break;
                case 77:
                    switch (status)
                    {
                        case states.INDVPORT:
                            curtable.Entry.Vport.iFangstil = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemtom = ivalue;
                            break;
                    }
                    break;
                case 78:
                    switch (status)
                    {
                        case states.INDVPORT:
                            curtable.Entry.Vport.iFangisopair = ivalue;
                            break;
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemnz = ivalue;
                            break;
                    }
                    break;
                // Group 79 is stored only for dimension styles.
                case 79:
                    switch (status)
                    {
                        case states.INDDIMSTYLE:
                            curtable.Entry.Dimstyle.iBemazin = ivalue;
                            break;
                    }
                    break;
                // Groups 60 and 61 are accepted without storing anything, so a valid integer
                // returns 0 and an invalid one has already returned -1.
                case 60:
                    break;
                case 61:
                    break;
            }
            // As in the float readers, 0 here only confirms that the text was an integer; it does
            // not mean that any field was written.
            return retVal;
        }

    }
}
