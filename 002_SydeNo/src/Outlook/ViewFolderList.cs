/*
 * Fills Windows Forms tree views from mail sources and gives their nodes icons. DisplayFolder
 * replaces the shared Redemption connection with one for the chosen profile and builds profile,
 * store and folder nodes. Each of these nodes has a Tag holding a slash-separated path, while its
 * label adds the folder's item count. A separate recursive Iterating walks a MessageBase
 * hierarchy, stores each item on its node, and limits the work through static counters that Reset
 * must clear before each walk. TreeIcons keeps one shared ImageList, keyed by message class, fixed
 * names or file extension, and adds system icons for new extensions as needed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Redemption;

using SydeNo.Messages;
namespace SydeNo.Outlook
{
    public class TreeView
    {
        /// <summary>
        /// The previous connection is closed before it is replaced, so only one profile is open at
        /// a time; the new profile node is added beside any existing ones.
        /// </summary>
        public static void DisplayFolder(ref System.Windows.Forms.TreeView tree, string ProfileName)
        {
            Connection.Instance.Close();
            Connection connection = new Connection(ProfileName);
            Connection.Instance = connection;
            TreeNode profileNode = new TreeNode(ProfileName);
            profileNode.Tag = @"OutlookProfile://" + ProfileName;
            tree.Nodes.Add(profileNode);
            // Read from this profile's own connection: Instance would put a default-profile
            // connection in place of one that failed to log on.
            RDOStores list = connection.StoreList;
            // Redemption collections are indexed from 1, which is why the loop runs from 1 to
            // Count.
            for (int storeOffset = 1; storeOffset <= list.Count; storeOffset++)
            {
                RDOStore aRDOAccount = list[storeOffset];
                string storeName = aRDOAccount.Name;
                if (storeName == "Public Folders")
                {
                    continue;
                }

                TreeNode accountNode = new TreeNode(storeName);
                accountNode.Tag = (string)profileNode.Tag+ "/" + storeName;
                profileNode.Nodes.Add(accountNode);
                Iterating(aRDOAccount.IPMRootFolder, accountNode);
            }
        }

        private static void Iterating(RDOFolder RootFolder, TreeNode parentNode)
        {
            //
            // enumerate folders
            //
            RDOFolders folders = RootFolder.Folders;
            for (int offset = 1; offset <= folders.Count; offset++)
            {
                RDOFolder folder = folders[offset];
                
                string folderName = folder.Name;
                // Public Folders and Sync Issues are skipped, along with everything beneath them.
                if (folderName == "Public Folders")
                {
                    //iterate the next
                }
                else if (folderName == "Sync Issues")
                {
                    //iterate the next
                }
                else
                {
                    string folderLabel = folderName + "(" + folder.Items.Count.ToString() + ")";
                    TreeNode FolderNode = new TreeNode(folderLabel);
                    FolderNode.Tag = (string)parentNode.Tag + "/" + folderName;
                    parentNode.Nodes.Add(FolderNode);
                    Iterating(folder, FolderNode);
                }
            }

        }

        /// <summary>
        /// These counters are shared by every call of the MessageBase Iterating; a value of -1 for
        /// MaxLevel or MaxMessage means no limit, because only positive values are checked.
        /// </summary>
        public static int LevelCounter = 0;
        public static int MaxLevel = -1;
        public static int MessageCounter = 0;
        public static int MaxMessage = -1;

        public static void Reset()
        {
            LevelCounter = 0;
            MaxLevel = -1;
            MessageCounter = 0;
            MaxMessage = -1;
        }
        public static void Iterating(Messages.MessageBase theMessage, TreeNode parentNode)
        {
            LevelCounter++;
            // LevelCounter goes up on every call and is never decreased, so it counts the calls
            // made during the walk rather than the current depth.
            if (MaxLevel > 0 && LevelCounter >= MaxLevel) return;

            foreach (MessageBase one in theMessage)
            {
                MessageCounter++;
                // Reaching MaxMessage sets MaxLevel to 2, so every later call, which raises
                // LevelCounter to at least 2, returns at once. The remaining siblings in loops
                // already running are still added, but nothing further is descended into.
                if (MaxMessage > 0 && MessageCounter >= MaxMessage)
                {
                    MaxLevel = 2;
                }
                string nodeLabel = one.Name;

                // A name containing Top of Personal Folders is shown as Root.
                if (nodeLabel.IndexOf(@"Top of ") >= 0)
                    nodeLabel = nodeLabel.Replace("Top of Personal Folders", "Root");
                
                TreeNode curNode = new TreeNode(nodeLabel);
                // Unlike the folder tree, this node's Tag holds the item object itself.
                curNode.Tag = one;

                curNode.ImageIndex = curNode.SelectedImageIndex = TreeIcons.GetImageIndexBy(one);
                
                parentNode.Nodes.Add(curNode);
                try
                {
                    // Failures below one item are logged, so its siblings are still added.
                    Iterating(one, curNode);
                }
                catch (Exception ee)
                {
                    Common.Log.Add(ee);
                }
            }
        }

    }

    public class TreeIcons
    {
        /// <summary>
        /// The list starts empty, which makes the first GetImageIndexBy call run Load.
        /// </summary>
        public static ImageList Icons = new ImageList();
        public static void Load()
        {
            Icons = new ImageList();
            // Folders and MsgFolder both map to the folder image; the empty-key case in
            // GetImageIndexBy uses Folders.
            Icons.Images.Add("Folders", Resource.MsgFolder);
            Icons.Images.Add("Lotus Notes NSF", Resource.lotus);
            Icons.Images.Add("ipm.note", Resource.MsgMessage);
            Icons.Images.Add("ipm.appointment", Resource.MsgCalendar);
            Icons.Images.Add("ipm.contact", Resource.MsgContact);
            Icons.Images.Add("MsgJournal", Resource.MsgJournal);
            Icons.Images.Add("ipm.stickynote", Resource.MsgNotes);
            Icons.Images.Add("ipm.task", Resource.MsgTask);
            Icons.Images.Add("MsgFolder", Resource.MsgFolder);
        }
        /// <summary>
        /// RDO items use their message class as the key; Exchange folders and profiles use the
        /// folder image; anything else uses the extension of SourcePath, such as .eml.
        /// </summary>
        public static int GetImageIndexBy(SydeNo.Messages.MessageBase one)
        {
            if (one is RDO)
            {
                return GetImageIndexBy(((RDO)one).MessageClass);
            }
            else if (one is ExchangeFolder)
            {
                return GetImageIndexBy("MsgFolder");
            }
            else if (one is Profile)
            {
                return GetImageIndexBy("MsgFolder");
            }
            else
            {
                string extName = System.IO.Path.GetExtension(one.SourcePath);
                return GetImageIndexBy(extName);
            }
            
        }

        public static int GetImageIndexBy(string key)
        {
            if (Icons.Images.Count == 0) Load();
            // ImageList key lookups ignore case, so IPM.Note matches the ipm.note entry.
            if (Icons.Images.ContainsKey(key))
                return Icons.Images.IndexOfKey(key);
            else if (key == "")
                return Icons.Images.IndexOfKey("Folders");

            // An unknown key is treated as a file extension: its small system icon is fetched and
            // stored under that key, so each key is looked up only once.
            System.Drawing.Icon newI = Common.IconUtility.IconHandler.IconFromExtension(key, Common.IconUtility.IconSize.Small);
            Icons.Images.Add(key, newI);
            return Icons.Images.IndexOfKey(key);
        }
    }
}
