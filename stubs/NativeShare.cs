// Stand-in for the device's share sheet (NativeShare): it prints what would be shared.
using System.IO;
using UnityEngine;

public class NativeShare
{
    private string file, subject, text;

    public NativeShare AddFile(string filePath)
    {
        // Only the last file given is kept, whereas NativeShare adds each file to those it shares.
        file = filePath;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        if (file != null && !File.Exists(file))
        {
            Debug.Log("Share sheet: no file at " + file);
            return;
        }
        Debug.Log("Share sheet: subject \"" + subject + "\", text \"" + text + "\", file " + file + " (" + new FileInfo(file).Length + " bytes)");
    }
}
