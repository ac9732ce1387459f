// 替身：Windows Script Host 对象模型（wshom.ocx，COM 类型库 IWshRuntimeLibrary）。
// 只在无法引用 COM 的环境（dotnet build、Linux）编译，仅含 CreateShortcut 调用的成员；
// Save 在给定路径写出快捷方式文件，内容为目标路径，不是 Windows 的 .lnk 格式。
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new Shortcut(PathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string fullName;

            public Shortcut(string pathLink)
            {
                fullName = pathLink;
            }

            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }

            /// <summary>
            /// Save here ignores WorkingDirectory, WindowStyle and Description, whereas the real
            /// WSH shortcut stores them in the .lnk file.
            /// </summary>
            public void Save()
            {
                File.WriteAllText(fullName, TargetPath);
            }
        }
    }
}
