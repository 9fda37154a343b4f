/*
 * Tracks, for each playlist item, whether its lyric message file and the files it depends on exist
 * on disk. A timer started in the constructor checks one item per tick, cycling through the
 * playlist by index, so a full pass is spread over roughly the base duration. Each check runs
 * CheckMessage and reduces its result to an available or not-available status, stored under a lock
 * in a dictionary keyed by item ID. GetAssetStatuses copies out only the not-available entries,
 * and Dispose stops and releases the timer.
 */
using System;

using System.Collections.Generic;
using System.Text;

using System.IO;

using Renlerix.Playlist;
using Renlerix.Lyric.Playlist;
using Renlerix.Asset;
using Renlerix.Status;

using Renlerix.Time;

namespace Renlerix.Isq.Plugin.LyricOutput
{
    [Serializable]
    public class LyricAssetStatusObserver : IAssetStatusObserver
    {
        private IPlaylist mPlaylist;
        private ThreadTimer mTimer;
        private int mNextIndex;
        /// <summary>
        /// Time budget for one whole pass over the playlist; the constructor divides it by the item
        /// count to get the per-item tick period.
        /// </summary>
        private readonly int TimerDurationBase = 10000;

        /// <summary>
        /// A dictionary of status keyed by playlist item IDs.
        /// </summary>
        private Dictionary<string, IStatus> mAvailableStatuses;
        #region [ private ] IAssetStatusObserver Members

        /// <summary>
        /// Only a status carrying the not-available ID counts as missing; null or any other status
        /// is stored as available. The indexer overwrites the entry, or adds it if the ID was not
        /// seeded in the constructor.
        /// </summary>
        private void OnAssetStatusChanged(IPlaylistItem changedItem, IStatus newStatus)
        {
            AssetStatus updatedStatus = new AssetStatus();
            IStatus status = null;

            if((newStatus != null) && (newStatus.ID == AssetStatus.NotAvailableStatus.ID))
            {
                status = AssetStatus.NotAvailableStatus;
            }
            else
            {
                status = AssetStatus.AvailableStatus;
            }

            // The timer tick and callers of GetAssetStatuses both touch this dictionary, so every
            // access takes the same lock.
            lock(mAvailableStatuses)
            {
                mAvailableStatuses[changedItem.ID] = status;
            }
        }

        #endregion IAssetStatusObserver Members

        #region IAssetStatusObserver Members

        public event AssetStatusChangedEventHandler AssetStatusChanged;

        /// <summary>
        /// Builds a new dictionary so callers can use it without holding the lock; unknown and
        /// available entries are left out. The reference comparison matches because
        /// OnAssetStatusChanged stores the shared NotAvailableStatus instance itself.
        /// </summary>
        public Dictionary<string, IStatus> GetAssetStatuses()
        {
            Dictionary<string, IStatus> returnMap = new Dictionary<string, IStatus>();

            lock(mAvailableStatuses)
            {
                foreach(string key in mAvailableStatuses.Keys)
                {
                    if(mAvailableStatuses[key] == AssetStatus.NotAvailableStatus)
                    {
                        returnMap.Add(key, mAvailableStatuses[key]);
                    }
                }
            }

            return returnMap;
        }

        /// <summary>
        /// Stops and disposes the timer once, then nulls the field so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            if (mTimer != null)
            {
                mTimer.Stop();
                mTimer.Dispose();
                mTimer = null;
            }
        }

        #endregion IAssetStatusObserver Members

        ~LyricAssetStatusObserver()
        {
            if (mTimer != null)
            {
                mTimer.Stop();
            }
        }

        public LyricAssetStatusObserver(IPlaylist playlist)
        {
            mPlaylist = playlist;
            mAvailableStatuses = new Dictionary<string, IStatus>();
            int counter = 0;

            foreach(IPlaylistItem playlistItem in playlist.PlaylistItems)
            {
                // Each item starts as unknown, so it is not reported missing before its first
                // check. Add throws if two items share an ID.
                IStatus status = AssetStatus.UnknownStatus;
                mAvailableStatuses.Add(playlistItem.ID, status);
                counter++;
            }

            mNextIndex = 0;
            mTimer = new ThreadTimer();
            // Integer division: 4 items gives 10000/4 = 2500 per tick, 3 items gives 3333, and an
            // empty playlist is clamped to 1 item, giving 10000.
            mTimer.Duration = TimerDurationBase/Math.Max(1, playlist.NumItems);    // Spreads the checks of all items over the base duration
            mTimer.Tick += new Tick(mTimer_Tick);
            mTimer.Start();
        }

        private void mTimer_Tick()
        {
            // The playlist can shrink to empty after construction; indexing it would throw.
            if (mPlaylist.NumItems <= 0)
                return;

            // Wraps the index back to 0 before use, which also covers a playlist that got shorter
            // since the last tick.
            VerifyNextIndex();

            // Items that are not lyric items give null and are skipped, but the index still
            // advances past them.
            LyricPlaylistItem lyricPlaylistItem = mPlaylist.PlaylistItems[mNextIndex] as LyricPlaylistItem;
            mNextIndex++;

            if(lyricPlaylistItem != null)
            {
                string info = "";

                // With an empty folder argument, the data message is looked for beside the message
                // file.
                if (CheckMessage(lyricPlaylistItem.Message.Filename, ref info, true, ""))
                {
                        OnAssetStatusChanged(lyricPlaylistItem, null);
                }
                else
                {
                    OnAssetStatusChanged(lyricPlaylistItem, AssetStatus.NotAvailableStatus.Clone() as IStatus);
                }
            }
        }

        /// <summary>
        /// Resets the timer's mNextIndex counter in the case that it has reached the end of the playlist.
        /// </summary>
        private void VerifyNextIndex()
        {
            if(mNextIndex >= mPlaylist.NumItems)
            {
                mNextIndex = 0;
            }
        }

        /// <summary>
        /// A trailing character that is not a letter or digit is dropped first, so "a.lyr\0" is
        /// tested as "a.lyr". An empty name throws on indexing and is reported missing, with the
        /// exception text in result.
        /// </summary>
        protected static FileStatus CheckFile(string fileToCheck, ref string result)
        {
            try
            {
                result = "";

                // Drop the last character if it's not a sensible file name char
                string fileToCheckMod = fileToCheck;
                if (char.IsLetterOrDigit(fileToCheck[fileToCheck.Length - 1]) == false)
                    fileToCheckMod = fileToCheck.Remove(fileToCheck.Length - 1);

                if (System.IO.File.Exists(fileToCheckMod) == false)
                {
                    return FileStatus.eMissing;  // file does not exists
                }
                else
                {
                    return FileStatus.ePresent;
                }
            }
            catch (Exception exp)
            {
                result = exp.ToString();

                return FileStatus.eMissing;  // file does not exists
            }
        }  // end CheckFile()


        /// <summary>
        /// Returns false if the message is missing, or if it is a template data message whose data
        /// message or checked dependents are missing. Any other message returns true once its
        /// header has been compared, and any exception also returns true with the details in info.
        /// </summary>
        static public bool CheckMessage(string theMessagePath, ref string info, bool checkLyricMsg, string LyricMsgFolder)
        {
            bool result = true;

            try
            {
                // niffty test the file to see if it supports normal dependents (non template data dependents)
                info = "";
                string fileCheckInfo = "";

                if (CheckFile(theMessagePath, ref fileCheckInfo) != FileStatus.ePresent)
                {
                    info = "Specified Lyric message not found: <" + theMessagePath + ">.";
                    return false;
                }


                const string templateDataMessage = "Template Data Message";

                // read the first part of the message and check for template data
                {
                    // Starting at offset 8, the marker string's length in bytes is compared byte
                    // for byte with the marker characters; the first mismatch means an ordinary
                    // message. Exceptions here are swallowed, and parsing continues as if it were
                    // a template message.
                    FileStream fs = new FileStream(theMessagePath, FileMode.Open, FileAccess.Read);

                    try
                    {

                        int checkBytes = 8 + templateDataMessage.Length;
                        byte[] bytes = new byte[checkBytes];
                        fs.Position = 8;
                        int bytesRead = fs.Read(bytes, 0, templateDataMessage.Length);

                        if (bytesRead != templateDataMessage.Length)
                        {
                            info = "Error reading Template Data Message string, not enough data";
                            return false;
                        }
                        char[] chars = templateDataMessage.ToCharArray();
                        for (int i=0; i< templateDataMessage.Length; i++)
                        {
                            if (bytes[i] != (byte)chars[i])
                                return true;  // its not a template data message just exit
                        }
                    }
                    catch (Exception) { }
                    finally
                    {
                        fs.Close();
                    }
                }


                // it is a template Data Message so we read the text lines of the message 
                {
                    // Encoding.Default is the system ANSI code page, so the message is read one
                    // byte per character.
                    Encoding ansiEncoding = Encoding.Default;
                    StreamReader sr = new StreamReader(theMessagePath, ansiEncoding);
                    string message = "";

                    try
                    {
                        message = sr.ReadToEnd();
                    }
                    catch (Exception) { }
                    finally
                    {
                        sr.Close();
                    }

                    // Fields are split on backslashes: field 2 names the data message, and fields
                    // 3 onward are dependent paths. For "a\b\c.xyz\C:/x.png", the data message is
                    // "c.lyr" and there is one dependent, "C:/x.png".
                    string[] sections = message.Split('\\');

                    int lines = sections.Length;
                    if (lines < 2)
                        return true;  // no dependents




                    // well it looks like its a template data message so lets check the data message
                    if (checkLyricMsg)
                    {
                        string msgDir = LyricMsgFolder;
                        if (LyricMsgFolder == "")
                            msgDir = Path.GetDirectoryName(theMessagePath); // dependent message is in same folder

                        // Whatever extension the field carries is replaced with ".lyr".
                        string datamsg = Path.GetFileNameWithoutExtension(sections[2]) + ".lyr";
                        string datamsgPath = Path.Combine(msgDir, datamsg);

                        if (CheckFile(datamsgPath, ref fileCheckInfo) != FileStatus.ePresent)
                        {
                            info += "Missing Data Message <" + datamsgPath + ">.";
                            result = false;
                        }
                    }

                    if (lines < 4)
                        return true;  // no dependents


                    // Check the dependents
                    for (int sectionNumber = 3; sectionNumber < sections.Length; sectionNumber++)
                    {
                        string thePath = sections[sectionNumber];

                        bool checkPath = false;

                        // Two path shapes are recognised: a colon and slash at positions 1 and 2,
                        // or the same pattern with zero characters interleaved, as UTF-16 text
                        // looks when read as single bytes. The zeros are stripped before the
                        // check, and paths matching neither shape are not checked.
                        if (thePath.Length >= 4 && thePath[1] == ':' && thePath[2] == '/')   // ascii path
                            checkPath = true;
                        else if (thePath.Length >= 8 && thePath[2] == 0 && thePath[3] == ':' && thePath[4] == 0 && thePath[5] == '/') // unicode path
                        {
                            try
                            {
                                bool trailingNull = thePath[thePath.Length - 1] == '\0';
                                if (trailingNull)
                                    thePath.Remove(thePath.Length - 1);

                                thePath = thePath.Replace("\0", string.Empty);
                                checkPath = true;
                            }
                            catch (Exception)
                            {
                                if (info != "")
                                    info += "\n";
                                info += "Error parsing unicode path.";
                            }
                        }       
                                
                        
                        if (checkPath && CheckFile(thePath, ref fileCheckInfo) != FileStatus.ePresent)
                        {
                            if (info != "")
                                info += "\n";

                            // A four-character path ending in '?' is reported as not fulfilled
                            // rather than as not found.
                            if (thePath.Length == 4 && thePath[3] == '?')
                                info += "Dependent asset not fulfilled: <" + thePath + ">.";
                            else
                                info += "Dependent asset not found: <" + thePath + ">.";

                            // The loop keeps going after a miss, so info collects every missing
                            // dependent, one per line.
                            result = false;
                        }

                    }

                }

            }
            catch (Exception exp)
            {
                // An exception makes the method return true, so a message that cannot be read is
                // not marked missing.
                info = "Exception Caught while checking <" + theMessagePath + "> ...";
                info += exp.ToString();
                return true;
            }

            return result;
        }

     } // end class    
}
