/*
 * Reads a script file line by line and turns each block from "Sub " to "End Sub" into a Macro
 * added to destinationGroup. It returns false when the file is missing or when reading throws.
 */
using System;
using System.IO;
using Renlerix.Isq.Utilities.Macros;

namespace Renlerix.Isq.Plugin.LyricOutput.Macros
{
    public class LyricMacroGroup : MacroGroup
    {
        const string SubStart = "Sub ";
        const string SubEnd = "End Sub";
        const string SubDescription = "'DESC:";

        /// <summary>
        /// Trace: "Sub Intro", then "'DESC:Opening", then "End Sub" yields Macro("Intro",
        /// "Opening", false). Markers must start at column 0, so an indented "  End Sub" is not
        /// seen. The name keeps any suffix, so "Sub Intro()" gives "Intro()".
        /// </summary>
        public static bool Load(MacroGroup destinationGroup, string fileName)
        {
            string macroName = string.Empty;
            string macroDesc = string.Empty;
            bool isMacro = false;

            try
            {
				if (!File.Exists(fileName))
				    return false;

                using (TextReader tr = new StreamReader(fileName))
                {
                    string theLine = "";

                    while (tr.Peek() != -1)
                    {
                        theLine = tr.ReadLine();
                        // A new "Sub " line with no End Sub before it replaces the name but keeps
                        // any description already read.
                        if (theLine.StartsWith(SubStart) == true)
                        {
                            macroName = theLine.Substring(SubStart.Length);
                            isMacro = true;
                        }
                        else
                        {
                            if (isMacro == true)
                            {
                                // Description lines count only inside a block, and a later one
                                // overwrites an earlier one.
                                if (theLine.StartsWith(SubDescription) == true)
                                {
                                    macroDesc = theLine.Substring(SubDescription.Length);
                                }
                                else
                                {
                                    if (theLine.StartsWith(SubEnd) == true)
                                    {
                                        // A block with no description line gets an empty
                                        // description.
                                        Macro macroToAdd = new Macro(macroName, macroDesc, false);
                                        destinationGroup.AddMacro(macroToAdd);
                                        isMacro = false;
                                        macroName = string.Empty;
                                        macroDesc = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                }
                // FileName is set only after the whole file is read. If an exception occurs,
                // macros already added stay in the group and FileName is left unchanged.
                destinationGroup.FileName = fileName;
            }
			catch (Exception)
			{
				// Any read or parse error is swallowed and reported only as false.
				return false;
			}
            return true;
        }
    }
}
