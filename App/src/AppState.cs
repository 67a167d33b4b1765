/// <summary>
/// Holds process-wide state and UI/file helpers: a current-user slot with getter and setter
/// overloads, a depth-first search of a WPF visual tree, a builder that wraps file ids in looked-up
/// delimiter strings, and a routine that resolves a data folder from an INI file at dataDirectory,
/// writing a drive-based default when the key is empty, then ensures the folder and a seed file
/// exist.
/// </summary>
public static class AppState {
    private static BrineNix.ToolBox.Model.Entity.User _currentUser;
    public static string dataDirectory = System.Environment.CurrentDirectory + StringLookup.Get(1092371493);
    public static BrineNix.ToolBox.Model.Entity.User CurrentUser() {
        return _currentUser;
    }
    public static void CurrentUser(BrineNix.ToolBox.Model.Entity.User value) {
        _currentUser = value;
    }
    /// <summary>
    /// Searches depth-first in child order: a child that is a T and passes condition is returned at
    /// once; any other child is searched recursively before its next sibling. Returns null when
    /// nothing matches.
    /// </summary>
    public static T FindVisualChild<T>(System.Windows.DependencyObject current, System.Func<T, bool> condition) where T : System.Windows.Media.Visual {
        int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(current);
        for (int num = 0; num < childrenCount; num++) {
            System.Windows.DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(current, num);
            T val = child as T;
            if (val == null || !condition(val)) {
                val = FindVisualChild<T>(child, condition);
                if (val != null) {
                    return val;
                }
            } else if (condition(val)) {
                return val;
            }
        }
        return default(T);
    }
    public static string BuildFileIdList(System.Collections.Generic.List<BrineNix.ToolBox.Model.Data.FileDetails> flist) {
        string text = StringLookup.Get(1092371512);
        // The last id gets the same delimiter on both sides, while the others get a different
        // closing string, so the list ends without a trailing separator. An empty list yields only
        // the opening and closing strings.
        for (int num = 0; num < flist.Count; num++) {
            if (num == flist.Count - 1) {
                text = text + StringLookup.Get(1092371520) + flist[num].file_id + StringLookup.Get(1092371520);
            } else {
                text = text + StringLookup.Get(1092371520) + flist[num].file_id + StringLookup.Get(1092371528);
            }
        }
        text = text + StringLookup.Get(1092371537);
        return text;
    }
    public static string EnsureDataDirectory() {
        string text = BrineNix.ToolBox.Common.IniFileHelper.ReadFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092371545), dataDirectory);
        // An empty INI value means the key is unset, so the default path is built and saved for
        // the next run.
        if (text == System.String.Empty) {
            string currentDrivePath = BrineNix.ToolBox.Common.Computer.GetDrive();
            text = currentDrivePath + StringLookup.Get(1092371565);
            BrineNix.ToolBox.Common.IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092371545), text, dataDirectory);
        }
        if (!System.IO.Directory.Exists(text)) {
            System.IO.Directory.CreateDirectory(text);
        }
        string text2 = text + StringLookup.Get(1092371583);
        // The seed file is written only when it is missing, so an existing file keeps its content.
        if (!System.IO.File.Exists(text2)) {
            System.IO.FileStream stream = new System.IO.FileStream(text2, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(stream);
            streamWriter.WriteLine(StringLookup.Get(1092371600));
            streamWriter.Close();
            stream.Close();
        }
        return text;
    }
}
