using System.Collections.Generic;
using System.Text;

namespace VR5Controller
{
    /// <summary>
    /// One command and its reply: the text received so far and, once the prompt is seen, its lines.
    /// </summary>
    public class CommandExchage
    {
        public string Command = "";
        public StringBuilder sb = new StringBuilder();
        public List<string> Response = new List<string>();
    }
}
