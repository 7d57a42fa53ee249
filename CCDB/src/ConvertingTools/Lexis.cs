/*
 * Splits a string into identifier, quoted value, dot, comma and equals-sign tokens, one per call
 * to Next, reading from a cursor that persists between calls. Next runs a small state machine from
 * the cursor, skips characters it does not recognise, and leaves the result in Token and
 * TokenType. Reset rewinds the cursor over the same input. Once the input is used up, each further
 * call reports EOF with a null token.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace CCDB.ConvertingTools
{
    [ComVisible(false)]
    internal class Lexis
    {
        private const string QUOTES = "\"'";
        /// <summary>
        /// Characters that start an identifier and may appear inside identifiers and quoted values:
        /// Latin and Cyrillic letters in both cases.
        /// </summary>
        private const string LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyzАБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЬЫЪЭЮЯабвгдеёжзийклмнопрстуфхцчшщьыъэюя";
        private const string NUMBERS = "1234567890";
        private const string DOT = ".";
        private const string OPERATOR = "=";
        private const string SEPARATOR = ",";

        /// <summary>
        /// Cursor into m_input; between calls it points at the first character not yet consumed.
        /// </summary>
        private int i;
        /// <summary>
        /// Scanner state inside Next; a negative value ends the loop once a token is complete.
        /// </summary>
        private int m_state;
        private string m_input;
        private string m_token;
        private TokenType m_tokenType;

        public Lexis(string str)
        {
            m_input = str;
            i = 0;
            // NULL means Next has not run since construction or Reset; the end of input is
            // reported as EOF instead.
            m_tokenType = TokenType.NULL;
            m_token = null;
        }

        public string Token
        {
            get { return m_token; }
        }

        public TokenType TokenType
        {
            get { return m_tokenType; }
        }

        public void Next()
        {
            if (null != m_input)
            {   
                if (m_input.Length > i)
                {
                    
                    m_token = "";
                    m_state = 0;
                    while (m_state >= 0)
                    {
                        switch (m_state)
                        {
                            case 0:
                                // Reached only after unlisted characters were skipped up to the
                                // end; for ", " the second call skips the space and returns EOF
                                // here.
                                if (i == m_input.Length)
                                    m_state = 6;    //EOS
                                else
                                {
                                    // The character sets do not overlap, so at most one of these
                                    // checks changes the state.
                                    if (LETTERS.Contains(m_input[i].ToString()))
                                    {
                                        m_token += m_input[i];
                                        m_state = 1;    //SYMB
                                    }
                                    if (QUOTES.Contains(m_input[i].ToString()))
                                        m_state = 4;    //QUOTA
                                    if (DOT.Contains(m_input[i].ToString()))
                                        m_state = 7;    //DOT
                                    if (SEPARATOR.Contains(m_input[i].ToString()))
                                        m_state = 9;    //SEPA
                                    if (OPERATOR.Contains(m_input[i].ToString()))
                                        m_state = 10;   //OPER
                                    if (m_state == 0)
                                        i++;    // skip unlisted character
                                }
                                break;

                            case 1: //SYMB
                                // Advances first because the cursor still sits on the character
                                // already appended.
                                i++;
                                // The cursor now ends past the end of input, so the next call goes
                                // straight to the EOF branch.
                                if (i == m_input.Length)
                                    m_state = 3;    //ID
                                else
                                {
                                    // Characters other than letters, digits and dots are left out
                                    // without ending the identifier, so it runs to the next dot or
                                    // the end of input; "ab c" gives the single ID abc.
                                    if (LETTERS.Contains(m_input[i].ToString()) || NUMBERS.Contains(m_input[i].ToString()))
                                        m_token += m_input[i];
                                    if (DOT.Contains(m_input[i].ToString()))
                                        m_state = 8;    //ID_DOT
                                }
                                break;

                            case 2: //EASY
                                break;

                            case 3: //ID
                                m_tokenType = TokenType.ID;
                                m_state = -1;
                                break;

                            case 4: // QUOTA
                                i++;
                                // Only letters and digits are kept between the quotes; either
                                // quote character closes the value, whichever opened it, and the
                                // quotes are not part of the token.
                                if (LETTERS.Contains(m_input[i].ToString()) || NUMBERS.Contains(m_input[i].ToString()))
                                    m_token += m_input[i];
                                if (QUOTES.Contains(m_input[i].ToString()))
                                    m_state = 5;    //VAL
                                break;

                            case 5: //VAL
                                m_tokenType = TokenType.VALUE;
                                m_state = -1;
                                break;

                            case 6: //EOS
                                m_tokenType = TokenType.EOF;
                                m_token = null;
                                m_state = -1;
                                break;

                            // Single-character tokens leave the cursor on that character; the i++
                            // after the loop moves past it.
                            case 7: //DOT
                                m_tokenType = TokenType.DOT;
                                m_token = m_input[i].ToString();
                                m_state = -1;
                                break;

                            case 8: // ID_DOT
                                // Steps back so that the i++ after the loop leaves the cursor on
                                // the dot, which the next call returns as its own token; "a.b"
                                // yields ID a, DOT ., ID b, then EOF.
                                i--;
                                m_tokenType = TokenType.ID;
                                m_state = -1;
                                break;

                            case 9: //SEPA
                                m_tokenType = TokenType.SEPARATOR;
                                m_token = m_input[i].ToString();
                                m_state = -1;
                                break;
                            case 10: //OPER
                                m_tokenType = TokenType.OPERATOR;
                                m_token = m_input[i].ToString();
                                m_state = -1;
                                break;

                        }
                    }
                    // i is left on the token's last character, so the next token starts after it.
                    i++;
                }
                else
                {
                    m_token = null;
                    m_tokenType = TokenType.EOF;
                }
            }
            else
                throw new Exception(Messages.INVALID_STRING);
        
        }

        /// <summary>
        /// Keeps the input string, so the next call to Next starts again from its first token.
        /// </summary>
        public void Reset()
        {
            i = 0;
            m_tokenType = TokenType.NULL;
            m_token = null;
        }

    }
}
