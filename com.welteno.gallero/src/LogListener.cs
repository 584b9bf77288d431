using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace com.welteno.gallero
{
  /// <summary>
  /// LogListner
  /// </summary>
  public class LogListener : TextWriterTraceListener
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public LogListener()
    {
    }
   
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name"></param>
    public LogListener(string name) : base(name)
    {
    }

    /// <summary>
    /// Write string
    /// </summary>
    /// <param name="x"></param>
    public override void Write(string x)
    {
      // The "r" format writes an RFC1123 timestamp labelled GMT, which matches UtcNow because "r"
      // does not convert the time.
      base.Write(string.Format("{0:r}: {1}", DateTime.UtcNow, x));
    }
   
    /// <summary>
    /// Write string
    /// </summary>
    /// <param name="x"></param>
    public override void WriteLine(string x)
    {
      // Each line gets the same prefix as Write, so partial writes are stamped too.
      base.WriteLine(string.Format("{0:r}: {1}", DateTime.UtcNow, x));
    }
  }
}
