using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;

namespace cybero.Controls
{
    /// <summary>
    /// Provides a simple class to manage byte arrays retrieved from or forward
    /// to a HexTextBox.
    /// </summary>
    public static class HexParser
    {
        #region Static members

        /// <summary>
        /// Determines whether the given value is a hexadecimal digit or not.
        /// </summary>
        /// <param name="value">
        /// Some character to be checked for being a hexadecimal digit.
        /// </param>
        /// <returns>
        /// True if the given value is a hexadecimal digit and false otherwise.
        /// </returns>
        public static bool IsHexDigit(Char value)
        {
            return (('0' <= value && value <= '9') || ('a' <= value && value <= 'f') || ('A' <= value && value <= 'F'));
        }

        /// <summary>
        /// Determines whether the given value consists of hexadecimal digits only
        /// as well as a given separator.
        /// </summary>
        /// <param name="value">
        /// Some string to be checked for being a hexadecimal string.
        /// </param>
        /// <param name="separator">
        /// Some character that is used to separate single bytes.
        /// </param>
        /// <returns>
        /// True if the given string is treated as a hexadecimal string and false otherwise.
        /// </returns>
        public static bool IsHexString(String value, Char separator)
        {
            // Null and empty both return false, which sends ToArray down its fallback path only
            // when the string is non-empty, since ToArray checks for empty first.
            if (!String.IsNullOrEmpty(value))
            {
                foreach (Char symbol in value.ToCharArray())
                {
                    // A string made only of separators still passes, for example "   " with a
                    // blank separator; splitting it yields empty pieces that add no bytes.
                    if (!(IsHexDigit(symbol) || symbol == separator)) { return false; }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Normalizes the given hexadecimal string by removing all unnecessary
        /// blanks as well as by inserting missing leading zeros.
        /// </summary>
        /// <remarks>
        /// The normalization turns a hex string like '00FF  FF123 afd' into
        /// '00 FF FF 12 30 AF D0' so that the result does neither contain
        /// any occurrence of '0x' nor of 'h' any longer.
        /// </remarks>
        /// <param name="value">
        /// The hexdecimal string to be normalized.
        /// </param>
        /// <param name="separator">
        /// Some character that is used to separate single bytes.
        /// </param>
        /// <returns>
        /// The normalized value of the given string.
        /// </returns>
        public static String Normalize(String value, Char separator)
        {
            return Normalize(value, separator, false);
        }

        /// <summary>
        /// Normalizes the given hexadecimal string by removing all unnecessary
        /// blanks as well as by inserting missing leading zeros.
        /// </summary>
        /// <remarks>
        /// The normalization turns a hex string like '00FF  FF123 afd' into
        /// '00 FF FF 12 30 AF D0' so that the result does neither contain
        /// any occurrence of '0x' nor of 'h' any longer.
        /// </remarks>
        /// <param name="value">
        /// The hexdecimal string to be normalized.
        /// </param>
        /// <param name="separator">
        /// Some character that is used to separate single bytes.
        /// </param>
        /// <param name="upper">
        /// The case of the returned string, true means upper case, false lower case.
        /// </param>
        /// <returns>
        /// The normalized value of the given string.
        /// </returns>
        public static String Normalize(String value, Char separator, Boolean upper)
        {
            // Round-trips through ToArray, so input that is not a hex string comes back as the hex
            // of its encoded text rather than as the original characters.
            return ToString(ToArray(value, separator), separator, upper);
        }

        /// <summary>
        /// Extracts the available low nibble from the given integer value.
        /// </summary>
        /// <param name="value">
        /// The integer value to retrieve the low nibble from.
        /// </param>
        /// <returns>
        /// The extracted nibble with all higher bytes masked out.
        /// </returns>
        public static Byte LowNibble(Int32 value)
        {
            return (Byte)(value & 0x0F);
        }

        /// <summary>
        /// Extracts the available high nibble from the given integer value.
        /// </summary>
        /// <param name="value">
        /// The integer value to retrieve the high nibble from.
        /// </param>
        /// <returns>
        /// The extracted nibble with all higher bytes masked out.
        /// </returns>
        public static Byte HighNibble(Int32 value)
        {
            // Bits above the second nibble are dropped: HighNibble(0x1AB) gives 0xA, not 0x1A.
            return (Byte)((value >> 4) & 0x0F);
        }

        /// <summary>
        /// Returns the character representation of the given nibble.
        /// </summary>
        /// <param name="nibble">
        /// The value to be converted to its character representation.
        /// </param>
        /// <returns>
        /// The character representation of the given nibble.
        /// </returns>
        public static Char ToChar(Byte nibble)
        {
            return ToChar(nibble, false);
        }

        /// <summary>
        /// Returns the character representation of the given nibble.
        /// </summary>
        /// <param name="nibble">
        /// The value to be converted to its character representation.
        /// </param>
        /// <param name="upper">
        /// The case of the returned character, true means upper case, false lower case.
        /// </param>
        /// <returns>
        /// The character representation of the given nibble.
        /// </returns>
        public static Char ToChar(Byte nibble, Boolean upper)
        {
            // After masking, nibble is always 0 to 15, so the branch that throws below is never
            // reached.
            nibble = (Byte)(nibble & 0x0F); // Mask out higher nibble.

            if (0 <= nibble && nibble <= 9)         // '0'-'9'
            {
                return (Char)(nibble + 0x30);       // '0'=0x30 up to '9'=0x39
            }
            else if (10 <= nibble && nibble <= 15)  // 'A'-'F' or 'a'-'f'
            {
                if (upper)                          // 'A-F'
                {
                    return (Char)(nibble - 10 + 65);// 'A'=65, 'B'=66, 'C'=67, 'D'=68, 'E'=69, 'F'=70
                }
                else
                {
                    return (Char)(nibble - 10 + 97);// 'a'=97, 'b'=98, 'c'=99, 'd'=100, 'e'=101, 'f'=102
                }
            }
            else
            {
                throw new ArgumentException("Cannot convert the given nibble " + nibble + " to a character.");
            }
        }

        /// <summary>
        /// Returns the character representation of the given nibble.
        /// </summary>
        /// <param name="nibble">
        /// The value to be converted to its character representation.
        /// </param>
        /// <returns>
        /// The character representation of the given nibble.
        /// </returns>
        public static Char ToChar(Int32 nibble)
        {
            return ToChar(nibble, false);
        }

        /// <summary>
        /// Returns the character representation of the given nibble.
        /// </summary>
        /// <param name="nibble">
        /// The value to be converted to its character representation.
        /// </param>
        /// <param name="upper">
        /// The case of the returned character, true means upper case, false lower case.
        /// </param>
        /// <returns>
        /// The character representation of the given nibble.
        /// </returns>
        public static Char ToChar(Int32 nibble, Boolean upper)
        {
            // Only the low byte is kept before the byte overload masks again, so ToChar(0x1C) and
            // ToChar(0x10C) both give 'c'.
            return ToChar((Byte)(nibble & 0xFF), upper);
        }

        /// <summary>
        /// Merges the two values to a single byte.
        /// </summary>
        /// <param name="low">
        /// The low nibble to be used.
        /// </param>
        /// <param name="high">
        /// The high nibble to be used.
        /// </param>
        /// <returns>
        /// A single byte value as combination of the two given nibbles.
        /// </returns>
        public static Byte ToByte(Byte low, Byte high)
        {
            // Each argument is masked to four bits, so ToByte(0x1B, 0x2A) gives 0xAB; the high
            // nibble goes into bits 4 to 7.
            return (Byte)(((high & 0x0F) << 4) | (low & 0x0F));
        }

        /// <summary>
        /// Merges the two values to a single byte.
        /// </summary>
        /// <param name="low">
        /// The low nibble to be used.
        /// </param>
        /// <param name="high">
        /// The high nibble to be used.
        /// </param>
        /// <returns>
        /// A single byte value as combination of the two given nibbles.
        /// </returns>
        public static Byte ToByte(Char low, Char high)
        {
            // Note the argument order: low comes first, and the byte is assembled from high and
            // low, so ToByte('F', 'A') gives 0xAF.
            if (!(IsHexDigit(low) && IsHexDigit(high)))
            {
                throw new ArgumentException(String.Format("At least one of the given values (low={0}, high={1}) is not a hexadecimal digit!", low, high));
            }

            Byte nibble_low = 0x00;

            if ('0' <= low && low <= '9')
            {
                nibble_low = (Byte)(low - '0'); // Min = 0x00, Max = 0x09
            }
            else if ('a' <= low && low <= 'f')
            {
                nibble_low = (Byte)(low - 'a' + 0x0A); // Min = 0x0A, Max = 0x0F
            }
            else if ('A' <= low && low <= 'F')
            {
                nibble_low = (Byte)(low - 'A' + 0x0A); // Min = 0x0A, Max = 0x0F
            }

            Byte nibble_high = 0x00;

            if ('0' <= high && high <= '9')
            {
                nibble_high = (Byte)(high - '0'); // Min = 0x00, Max = 0x09
            }
            else if ('a' <= high && high <= 'f')
            {
                nibble_high = (Byte)(high - 'a' + 0x0A); // Min = 0x0A, Max = 0x0F
            }
            else if ('A' <= high && high <= 'F')
            {
                nibble_high = (Byte)(high - 'A' + 0x0A); // Min = 0x0A, Max = 0x0F
            }

            return HexParser.ToByte(nibble_low, nibble_high);
        }

        /// <summary>
        /// Merges the two values to a single byte.
        /// </summary>
        /// <param name="low">
        /// The low nibble to be used.
        /// </param>
        /// <param name="high">
        /// The high nibble to be used.
        /// </param>
        /// <returns>
        /// A single byte value as combination of the two given nibbles.
        /// </returns>
        public static Byte ToByte(Int32 low, Int32 high)
        {
            // The int values are cut to their low byte here and cut again to a nibble in the byte
            // overload.
            return HexParser.ToByte((Byte)(low & 0xFF), (Byte)(high & 0xFF));
        }

        /// <summary>
        /// Converts the given string to a byte value.
        /// </summary>
        public static Byte ToByte(String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentException("Cannot convert an empty string to a byte!");
            }

            if (value.Length >= 2)
            {
                // value[0] is the high nibble and value[1] the low one, so "AB" gives 0xAB, the
                // string order used by ToArray. Characters after the second are ignored.
                return HexParser.ToByte(value[1], value[0]);
            }
            else
            {
                // A single character becomes the low nibble with a high nibble of zero, so "A"
                // gives 0x0A.
                return HexParser.ToByte(value[0], '0');
            }
        }

        /// <summary>
        /// Converts the given hex string to an array of byte values.
        /// </summary>
        /// <param name="value">
        /// The hex string to be converted.
        /// </param>
        /// <param name="separator">
        /// Some character that is used to separate single bytes.
        /// </param>
        /// <returns>
        /// An array of byte values or an empty array.
        /// </returns>
        public static Byte[] ToArray(String value, Char separator)
        {
            // An empty or null input returns an empty array, never null.
            List<Byte> data = new List<Byte>();

            if (!String.IsNullOrEmpty(value))
            {
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                NumberStyles ns = NumberStyles.HexNumber;

                // Lowering first lets "0X" be stripped as well as "0x". The check below runs on
                // this stripped text, but the fallback encodes the original value.
                String raw = value.ToLower().Replace("0x", "");

                // Input that is not a hex string, such as "hello", is not rejected; it is turned
                // into its bytes in the system's default ANSI code page.
                if (HexParser.IsHexString(raw, separator))
                {
                    String[] groups = raw.Split(separator);

                    foreach (String group in groups)
                    {
                        Int32 current = 0;
                        Int32 followup = 0;

                        String partial = group;

                        // Odd-length groups are padded so that they split into whole bytes. A
                        // single digit is padded on the left, so "f" becomes 0x0F, but a longer
                        // group is padded on the right, so "123" becomes 0x12 0x30.
                        if (partial.Length % 2 != 0)
                        {
                            if (partial.Length < 2)
                            {
                                partial = partial.PadLeft(2, '0');
                            }
                            else if (partial.Length > 2)
                            {
                                partial = partial.PadRight(partial.Length + 1, '0');
                            }
                        }

                        while (current < partial.Length)
                        {
                            // followup moves two characters at a time. Because the group now has
                            // even length, every piece taken below is exactly two characters, and
                            // the PadLeft there never changes it.
                            followup = Math.Min(followup + 2, partial.Length);

                            Byte number = 0;

                            String sub = partial.Substring(current, followup - current).PadLeft(2, '0');

                            // Pieces that fail to parse are dropped without notice.
                            if (Byte.TryParse(sub, ns, ci, out number))
                            {
                                data.Add(number);
                            }

                            current = followup;
                        }
                    }
                }
                else
                {
                    data.AddRange(Encoding.Default.GetBytes(value));
                }
            }

            return data.ToArray();
        }

        /// <summary>
        /// Converts the given array to a hex string.
        /// </summary>
        /// <param name="value">
        /// The array to be normalized.
        /// </param>
        /// <param name="separator">
        /// Some character that is used to separate single bytes.
        /// </param>
        /// <returns>
        /// A string representation of the given array.
        /// </returns>
        public static String ToString(Byte[] value, Char separator)
        {
            return ToString(value, separator, false);
        }

        /// <summary>
        /// Converts the given array to a hex string.
        /// </summary>
        /// <param name="value">
        /// The array to be normalized.
        /// </param>
        /// <param name="separator">
        /// Some character that is used to separate single bytes.
        /// </param>
        /// <param name="upper">
        /// The case of the returned string, true means upper case, false lower case.
        /// </param>
        /// <returns>
        /// A string representation of the given array.
        /// </returns>
        public static String ToString(Byte[] value, Char separator, Boolean upper)
        {
            String result = "";

            if (value != null)
            {
                foreach (Byte entry in value)
                {
                    // Each byte is written as two lowercase digits followed by the separator; for
                    // { 0x0A, 0xFF } with a blank separator this builds "0a ff ".
                    result += String.Format("{0}{1}", Convert.ToString(entry, 16).PadLeft(2, '0'), separator);
                }
            }

            // Strips the trailing separator. An empty or null array gives an empty string.
            if (result.Length > 0) { result = result.Substring(0, result.Length - 1); }

            // Case is applied to the whole string, so a letter used as the separator is changed
            // along with the digits.
            return upper ? result.ToUpper() : result;
        }

        #endregion
    }
}
