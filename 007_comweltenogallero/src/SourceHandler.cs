using System;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    public static class SourceHandler
    {
    }
}
