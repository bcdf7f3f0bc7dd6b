/*
 * Carries a FileRenameErrorType as the fileRename service-specific info. GetBytes writes the enum
 * as one raw byte, and Parse reads it back from the first byte of data.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    ///ОБЩИЙ СЛУЖЕБНЫЙ ПРИМИТИВ
    public class FileRenameError : ServiceSpecificInfo
    {
        public override ServiceSpecificInfoType Type { get { return ServiceSpecificInfoType.fileRename; } }

        public FileRenameErrorType Error { get; set; }

        public FileRenameError()
        {
        }

        public FileRenameError(FileRenameErrorType error)
        {
            Error = error;
        }

        public override List<byte> GetBytes()
        {
            // The enum value is cast straight to a byte with no tag or length.
            return new List<byte>() { (byte)Error };
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->FileRenameError", message);

            if (data.Count < 1)
            {
                message = string.Format("{0}: {1}", message, "Значение не может быть меньше 1 байта");

                return false;
            }

            // Only 0 and 1 pass. For example, a first byte of 2 fails, and message ends with the
            // limit 1.
            if (data.First() > 1)
            {
                message = string.Format("{0}: {1} {2}", message, "Значение не может быть больше", 1);

                return false;
            }

            Error = (FileRenameErrorType)data.First();

            // Empties data, so any bytes after the first are discarded.
            data = data.Skip(data.Count).ToList();

            return true;
        }
    }
}
