/*
 * Groups an identifier string with two DateTime values, copied whole on assignment as a struct.
 */
using System;

namespace ToolFramework
{
    struct LogOnCredentials
    {
        public string strId;
        public DateTime dtLogOn;
        public DateTime dtLogOff;
    }
}
