using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using PlanningEditor.DrawLib.Globals;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Class to parse connection string to connection parameters.
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>
        /// Dictionary to store dash style name to its respective string value.
        /// </summary>
        private static IDictionary<DashStyle, string> dashStyleStringLib;

        /// <summary>
        /// static constructor to initialize the settings knack.
        /// </summary>
        static ConnectionHelper()
        {
            // Maps each supported DashStyles instance to its name; GetDashStyleString throws
            // KeyNotFoundException for any other DashStyle instance.
            dashStyleStringLib = new Dictionary<DashStyle, string>();
            // Each name is taken from the anonymous type's property name, e.g. new{Dash = ...}
            // gives "Dash", so the name stays in step with the identifier.
            dashStyleStringLib.Add(DashStyles.Dash, GetDashStyle(new{Dash = DashStyles.Dash}));
            dashStyleStringLib.Add(DashStyles.Solid, GetDashStyle(new{Solid = DashStyles.Solid}));
            dashStyleStringLib.Add(DashStyles.DashDot, GetDashStyle(new{DashDot = DashStyles.DashDot}));
            dashStyleStringLib.Add(DashStyles.DashDotDot, GetDashStyle(new{DashDotDot = DashStyles.DashDotDot}));
            dashStyleStringLib.Add(DashStyles.Dot, GetDashStyle(new{Dot = DashStyles.Dot}));
        }
        /// <summary>
        /// get the name of the given dashstyle, in this class, it only supports "dash", "solid", "dash dot", "dash dot dot", 
        /// "dot"
        /// </summary>
        /// <typeparam name="T">given type of annonymous type</typeparam>
        /// <param name="item">a dash style-typed object</param>
        /// <returns>the name of this dashstyle property.</returns>
        private static string GetDashStyle<T>(T item)
            where T : class
        {
            // The anonymous types here have exactly one property, so index 0 is that name.
            return typeof(T).GetProperties()[0].Name;
        }

        /// <summary>
        /// Parses the connection string and returns the connection parameters.
        /// </summary>
        /// <param name="propertyString">Connection property string.</param>
        /// <returns>Connection parameters.</returns>
        public static ConnectionArgs GetConnectionArgs(string propertyString)
        {

            // Sample -- "LineStyles!0,1,Solid,1,#FFD3D3D3|ArrowStyles!0,1,Unidirectional,End|ArrowWidth!5";
            string[] arrConnectionProperties = propertyString.Split('|');
            string lineStyle;
            string arrowStyle;
            ConnectionArgs connectionArgs = new ConnectionArgs();

            // Needs exactly three '|' sections; anything else returns the defaults.
            if (arrConnectionProperties.Length == 3)
            {
                if (arrConnectionProperties[0].Contains("!"))
                {
                    // Keeps the text after the last '!', e.g. "0,1,Solid,1,#FFD3D3D3".
                    lineStyle = arrConnectionProperties[0].Substring(arrConnectionProperties[0].LastIndexOf('!') + 1, arrConnectionProperties[0].Length - arrConnectionProperties[0].LastIndexOf('!') - 1);
                }
                else
                {
                    lineStyle = arrConnectionProperties[0];
                }

                if (arrConnectionProperties[1].Contains("!"))
                {
                    arrowStyle = arrConnectionProperties[1].Substring(arrConnectionProperties[1].LastIndexOf('!') + 1, arrConnectionProperties[1].Length - arrConnectionProperties[1].LastIndexOf('!') - 1);
                }
                else
                {
                    arrowStyle = arrConnectionProperties[1];
                }

                // Text after a ':' is ignored; the five parts are the index, the count, the style,
                // the thickness and the colour.
                String[] arrLineStyles = lineStyle.Split(':')[0].Split(',');
                if (arrLineStyles.Length == 5)
                {
                    connectionArgs.LineStyle = ConvertStringToDashStyle(arrLineStyles[2]);
                    // Convert.ToInt16 and ColorConverter throw on malformed text; these exceptions
                    // are not caught here.
                    connectionArgs.LineThickness = Convert.ToInt16(arrLineStyles[3]);
                    connectionArgs.Color = (Color)ColorConverter.ConvertFromString(arrLineStyles[4]);
                }

                String[] arrArrowStyles = arrowStyle.Split(':')[0].Split(',');
                // Unparseable arrow values keep the defaults instead of throwing.
                if (arrArrowStyles.Length == 4)
                {
                    ArrowStyles arrowStylesEnum;
                    if (Enum.TryParse(arrArrowStyles[2], out arrowStylesEnum))
                    {
                        connectionArgs.ArrowStyle = arrowStylesEnum;
                    }

                    ArrowAlignment arrowAlignment;
                    if (Enum.TryParse(arrArrowStyles[3], out arrowAlignment))
                    {
                        connectionArgs.ArrowAlignment = arrowAlignment;
                    }
                }
            }

            return connectionArgs;
        }

        /// <summary>
        /// Gets the connection parameters as a connection property string.
        /// </summary>
        /// <param name="conArgs">Connection parameters.</param>
        /// <returns>Connection property string.</returns>
        public static string GetConnectionPropertyString(ConnectionArgs conArgs)
        {
            StringBuilder propertyString = new StringBuilder();
            propertyString.Append("LineStyles!0,1,");   //Shape Name + "!" 0 + "," No.of Paramerters + ",".
            propertyString.Append(GetDashStyleString(conArgs.LineStyle));
            propertyString.Append(",");
            propertyString.Append(conArgs.LineThickness);
            propertyString.Append(",");
            propertyString.Append(conArgs.Color.ToString());
            propertyString.Append("|ArrowStyles!0,1,");
            propertyString.Append(conArgs.ArrowStyle.ToString());
            propertyString.Append(",");
            propertyString.Append(conArgs.ArrowAlignment.ToString());
            // The parser ignores this section apart from counting it as one of three.
            propertyString.Append("|ArrowWidth!5"); //Should always be 5

            return propertyString.ToString();
        }

        /// <summary>
        /// Gets the string value of the DashStyle.
        /// </summary>
        /// <param name="style">Dash style.</param>
        /// <returns>String representation of dash style.</returns>
        public static string GetDashStyleString(DashStyle style)
        {
            return dashStyleStringLib[style];
        }

        /// <summary>
        /// Converts a string to dash style.
        /// </summary>
        /// <param name="lineStyle">Dash style as string.</param>
        /// <returns>The dash style corresponding to the string value.</returns>
        public static DashStyle ConvertStringToDashStyle(string lineStyle)
        {
            // Unknown names, including "Solid", give Solid.
            DashStyle dashstyle = DashStyles.Solid;
            if (lineStyle == dashStyleStringLib[DashStyles.Dash])
            {
                dashstyle = DashStyles.Dash;
            }
            else if (lineStyle == dashStyleStringLib[DashStyles.DashDot])
            {
                dashstyle = DashStyles.DashDot;
            }
            else if (lineStyle == dashStyleStringLib[DashStyles.DashDotDot])
            {
                dashstyle = DashStyles.DashDotDot;
            }
            else if (lineStyle == dashStyleStringLib[DashStyles.Dot])
            {
                dashstyle = DashStyles.Dot;
            }

            return dashstyle;
        }
    }
}
