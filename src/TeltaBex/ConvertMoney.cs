/*
 * Turns a decimal amount into text built only from strings looked up by numeric id. ConvertSum
 * formats the amount, splits it on '.', and sends the whole part to Hyphenated and the fraction to
 * ConvertDecimalPart. Hyphenated cuts the whole part into groups of up to four characters from the
 * right, and ConvertGroup sends each group by length to the two-, three- or four-character
 * builders. Every builder maps single characters through MoneyConverter, and after each join a
 * chain of Replace passes rewrites looked-up substrings, so the order of those passes shapes the
 * output. No state is kept between calls.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
namespace TeltaBex
{
    public class ConvertMoney
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method; every method below carries the same
        /// attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ConvertSum(decimal _money)
        {
            // Amounts above this bound skip conversion and return the fixed text with id 218.
            if (_money > 999999999999.99m)
            {
                return GetLocalizedText(218);
            }

            string AmtWhole_Part;
            char[] spearator = new char[] { '.' };

            // The format string is itself looked up; the split uses '.', so output with no '.'
            // stays one piece.
            AmtWhole_Part = _money.ToString(GetLocalizedText(206));
            string[] strAmt = AmtWhole_Part.Split(spearator[0]);

            if (strAmt.Length == 1)
            {
                return Hyphenated(AmtWhole_Part);
            }

            // Only the first two pieces are used; any piece after a second '.' is dropped.
            return Hyphenated(strAmt[0]) + ConvertDecimalPart(strAmt[1]);

        }
        /// <summary>
        /// Joins converted four-character groups, inserting text 266 before the lowest group and
        /// text 286 before the highest group of a twelve-character string. Input longer than twelve
        /// characters matches no branch and yields an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Hyphenated(string digits)
        {
            string _Group;
            string _Rest;
            int _LenthAmount;
            string _Words;
            _LenthAmount = digits.Length;
            _Words = "";
            if (_LenthAmount <= 4)
            {
                _Words = ConvertGroup(digits);
            }
            else if (_LenthAmount <= 8)
            {
                // For "12345678" the group is "5678" and the rest is "1234"; each is converted and
                // joined by text 266.
                _Group = digits.Substring(_LenthAmount - 4, 4);
                _Words = ConvertGroup(_Group);
                _Rest = digits.Substring(0, _LenthAmount - 4);
                _Words = ConvertGroup(_Rest) + GetLocalizedText(266) + _Words;
                _Words = _Words.Replace(GetLocalizedText(272), GetLocalizedText(280));
            }
            else if (_LenthAmount <= 12)
            {
                // For "123456789" the groups are "6789" and "2345", and the rest is "1", which
                // takes text 286 before it.
                _Group = digits.Substring(_LenthAmount - 4, 4);
                _Words = ConvertGroup(_Group);
                _Group = digits.Substring(_LenthAmount - 8, 4);
                _Words = ConvertGroup(_Group) + GetLocalizedText(266) + _Words;
                _Rest = digits.Substring(0, _LenthAmount - 8);
                _Words = ConvertGroup(_Rest) + GetLocalizedText(286) + _Words;
                // These passes run on the joined string, so a match can span the boundary between
                // two groups.
                _Words = _Words.Replace(GetLocalizedText(292), GetLocalizedText(286));
                _Words = _Words.Replace(GetLocalizedText(300), GetLocalizedText(280));
                _Words = _Words.Replace(GetLocalizedText(272), GetLocalizedText(280));
                _Words = _Words.Replace(GetLocalizedText(272), GetLocalizedText(280));
            }

            _LenthAmount = _Words.Length;
            // Fewer than two characters leaves no two-character tail; without this return,
            // Substring with a negative start would throw.
            if (_LenthAmount < 2)
            {
                return _Words;
            }

            // The last two characters are tested in order and the first match wins; only that tail
            // is replaced, using the same place and group separators used above.
            _Rest = _Words.Substring(_LenthAmount - 2, 2);
            if (_Rest == GetLocalizedText(308))
            {
                _Words = _Words.Substring(0, _LenthAmount - 2) + GetLocalizedText(340);
            }
            else if (_Rest == GetLocalizedText(316))
            {
                _Words = _Words.Substring(0, _LenthAmount - 2) + GetLocalizedText(346);
            }
            else if (_Rest == GetLocalizedText(324))
            {
                _Words = _Words.Substring(0, _LenthAmount - 2) + GetLocalizedText(266);
            }
            else if (_Rest == GetLocalizedText(332))
            {
                _Words = _Words.Substring(0, _LenthAmount - 2) + GetLocalizedText(286);
            }

            return _Words;
        }
        /// <summary>
        /// Converts the fraction characters. One character gives only its mapped text; two or more
        /// get the prefix text 352 followed by the first two mapped characters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ConvertDecimalPart(string digits)
        {
            string _DIgit, _building;
            _DIgit = GetLocalizedText(352);
            if (digits.Length == 1)
            {
                _DIgit = MoneyConverter(digits);
                return _DIgit;
            }

            // Characters after the second are ignored.
            _building = digits.Substring(0, 1);
            _DIgit = _DIgit + MoneyConverter(_building);

            _building = digits.Substring(1, 1);

            _DIgit = _DIgit + MoneyConverter(_building);
            return _DIgit;
        }
        /// <summary>
        /// Picks a builder by group length. Length 0 or more than 4 leaves the result empty before
        /// the final replace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ConvertGroup(string digits)
        {
            int _leNgth;
            string _BUILD;
            _BUILD = "";
            _leNgth = digits.Length;

            if (_leNgth == 1)
            {
                _BUILD = MoneyConverter(digits);

            }
            else
            {

                switch (_leNgth)
                {
                    case 2:
                        _BUILD = Convert2Digit(digits);
                        break;
                    case 3:
                        _BUILD = ConvertThreeDigits(digits);
                        break;
                    case 4:
                        _BUILD = ConvertFourDigits(digits);
                        break;
                }
            }
            // Runs after every branch, including the single-character one.
            _BUILD = _BUILD.Replace(GetLocalizedText(358), GetLocalizedText(366));
            return _BUILD;
        }
        /// <summary>
        /// Maps a four-character group, placing separators 346, 340 and 366 after the first three
        /// characters, then applies replace passes that rewrite separator sequences to text 280.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ConvertFourDigits(string digits)
        {
            string _W, _X, _Y, _Z, _BUILD;
            bool _stringj;
            string _multiply;
            int _COUNT;
            _W = digits.Substring(0, 1);
            _X = digits.Substring(1, 1);
            _Y = digits.Substring(2, 1);
            _Z = digits.Substring(3, 1);
            _BUILD = "";
            // For "1020" this builds map(1)+346+map(0)+340+map(2)+366+map(0) before the replace
            // passes.
            _BUILD = _BUILD + MoneyConverter(_W) + GetLocalizedText(346);
            _BUILD = _BUILD + MoneyConverter(_X) + GetLocalizedText(340);
            _BUILD = _BUILD + MoneyConverter(_Y) + GetLocalizedText(366);
            _BUILD = _BUILD + MoneyConverter(_Z);

            _BUILD = _BUILD.Replace(GetLocalizedText(372), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(380), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(388), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(272), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(272), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(272), GetLocalizedText(280));

            // The flag stays true only if every character after the first is '0': "3000" keeps it
            // true, while "3010" clears it.
            _stringj = true;
            if (digits.Length > 1)
            {
                _multiply = digits.Substring(1);
                for (_COUNT = 0; _COUNT < _multiply.Length; _COUNT++)
                {
                    if (_multiply[_COUNT] != '0')
                    {
                        _stringj = false;
                    }
                }
            }

            // When the group is a nonzero first character followed only by '0', every occurrence
            // of text 280, which MoneyConverter returns for a match with text 396, is removed.
            if (_stringj && digits[0] != '0')
            {
                _BUILD = _BUILD.Replace(GetLocalizedText(280), "");
            }

            return _BUILD;
        }
        /// <summary>
        /// Three-character version of ConvertFourDigits with separators 340 and 366 and the same
        /// trailing-zero rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ConvertThreeDigits(string digits)
        {
            string _W, _X, _Y, _BUILD;
            bool _stringj;
            string _multiply;
            int _PLUs;

            _W = digits.Substring(0, 1);
            _X = digits.Substring(1, 1);
            _Y = digits.Substring(2, 1);
            _BUILD = "";
            _BUILD = _BUILD + MoneyConverter(_W) + GetLocalizedText(340);
            _BUILD = _BUILD + MoneyConverter(_X) + GetLocalizedText(366);
            _BUILD = _BUILD + MoneyConverter(_Y);

            _stringj = true;
            if (digits.Length > 1)
            {
                _multiply = digits.Substring(1);
                for (_PLUs = 0; _PLUs < _multiply.Length; _PLUs++)
                {
                    if (_multiply[_PLUs] != '0')
                    {
                        _stringj = false;
                    }
                }
            }

            _BUILD = _BUILD.Replace(GetLocalizedText(380), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(388), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(272), GetLocalizedText(280));
            _BUILD = _BUILD.Replace(GetLocalizedText(272), GetLocalizedText(280));

            if (_stringj && digits[0] != '0')
            {
                _BUILD = _BUILD.Replace(GetLocalizedText(280), "");
            }

            return _BUILD;
        }
        /// <summary>
        /// Maps both characters with separator 366 between them; unlike the longer builders it has
        /// no trailing-zero removal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Convert2Digit(string str)
        {
            string result;
            string ctr1;
            string ctr2;
            ctr1 = str.Substring(0, 1);
            ctr2 = str.Substring(1, 1);
            result = "" + MoneyConverter(ctr1) + GetLocalizedText(366) + MoneyConverter(ctr2);
            result = result.Replace(GetLocalizedText(388), GetLocalizedText(280));
            result = result.Replace(GetLocalizedText(272), GetLocalizedText(280));
            return result;
        }
        /// <summary>
        /// Compares a one-character string against ten looked-up strings and returns the paired
        /// looked-up text, or an empty string when none match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string MoneyConverter(string str)
        {
            string rtndata = "";
            if (str == GetLocalizedText(396))
            {
                rtndata = GetLocalizedText(280);
            }
            else if (str == GetLocalizedText(402))
            {
                rtndata = GetLocalizedText(456);
            }
            else if (str == GetLocalizedText(408))
            {
                rtndata = GetLocalizedText(462);
            }
            else if (str == GetLocalizedText(414))
            {
                rtndata = GetLocalizedText(468);
            }
            else if (str == GetLocalizedText(420))
            {
                rtndata = GetLocalizedText(474);
            }
            else if (str == GetLocalizedText(426))
            {
                rtndata = GetLocalizedText(480);
            }
            else if (str == GetLocalizedText(432))
            {
                rtndata = GetLocalizedText(486);
            }
            else if (str == GetLocalizedText(438))
            {
                rtndata = GetLocalizedText(492);
            }
            else if (str == GetLocalizedText(444))
            {
                rtndata = GetLocalizedText(498);
            }
            else if (str == GetLocalizedText(450))
            {
                rtndata = GetLocalizedText(504);
            }

            return rtndata;
        }
        /// <summary>
        /// Every literal used by this class comes through here as an integer id; the result of
        /// Messages.GetString is cast to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetLocalizedText(int id)
        {
            return (string)LocalizedStrings.Messages.GetString(id);
        }
    }
}
