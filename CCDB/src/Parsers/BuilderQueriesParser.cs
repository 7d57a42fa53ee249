/*
 * Splits a comma-separated list of table references, written like a FROM clause, into table
 * records. A nested lexer walks the query one character at a time and yields space, dot, comma and
 * identifier tokens. BuildConstructions checks those tokens against a small state machine for the
 * form "name.name alias" and pushes the meaningful ones onto a stack. ParseStack then pops the
 * stack and assembles CCSTableRecord entries. Callers set BuilderQuery and both delimiter
 * characters, call Parse, and read Tables, which lists the tables in reverse of their order in the
 * query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CCDB.Parsers
{
    /// <summary>
    /// Collection of tables in the query section FROM
    /// </summary>
    internal class CCSTableRecordCollection : Collection<CCSTableRecord> { }

    /// <summary>
    /// Parser for the query of query builder
    /// </summary>
    internal class BuilderQueriesParser
    {
        /// <summary>
        /// Tokens used in the query
        /// </summary>
        private enum TokenType
        {
            /// <summary>
            /// GetNextToken yields Space only for the ' ' character; a tab, carriage return or line
            /// feed reaches its error state and yields Error.
            /// </summary>
            Space, // SPACE TAB CR LF
            Dot,
            Separator,
            Ident,
            Error,
            eof
        };

        /// <summary>
        /// Token structure
        /// </summary>
        private struct Token
        {
            /// <summary>
            /// Set only for Ident tokens; for a delimited name it includes both delimiter
            /// characters.
            /// </summary>
            public String Name;
            public TokenType Type;
        };

        //--------------------------------------
        /// <summary>
        /// Stack of tokens for use in depth parsing
        /// </summary>
        private class TokenStack : Stack<Token>
        {
            /// <summary>
            /// Pushes a Separator sentinel at the bottom. It gives ParseStack something to Peek at
            /// below the first identifier, where an empty Stack would throw. Popping it at the end
            /// flushes the record of the first table in the query into the result.
            /// </summary>
            public TokenStack()
            {
                Token lSeparator = new Token();
                lSeparator.Type = TokenType.Separator;
                this.Push(lSeparator);
            }
        }
        
        //--------------------------------------
        /// <summary>
        /// Lexis analizer simulation
        /// </summary>
        private class Lexis
        {
            #region Support classes
            /// <summary>
            /// Stream reader simulation
            /// </summary>
            private class QueryStream
            {
                private string _strInput;
                private int _index;

                public QueryStream(string input)
                {
                    _strInput = input;
                    // Starts one position before the first character because Get advances before
                    // reading. Top must not be read before the first Get, since index -1 on a
                    // non-empty string throws.
                    _index = -1;
                }

                public bool Eof
                {
                    get
                    {
                        // Null or empty input counts as already at its end, so the first Get leads
                        // straight to an eof token.
                        if (string.IsNullOrEmpty(_strInput))
                            return true;
                        // The position runs past the last character up to Length, and that is
                        // where Eof turns true; for "ab", Get returns 'a', then 'b', then '\0'
                        // with Eof set.
                        return (_strInput.Length <= _index);
                    }
                }

                public char Top
                {
                    get { return (Eof) ? '\0' : _strInput[_index]; }
                }

                public char Get()
                {
                    _index++;
                    return (Top);
                }

                public void PutBack()
                {
                    // Never moves below zero. GetNextToken uses it to un-read the character that
                    // ended a plain identifier.
                    if (_index > 0)
                        _index--;
                }

                public void Reset()
                {
                    _index = 0;
                }
            }
            #endregion

            private string _strQuery;
            private QueryStream _stream;
            private char _lDelim;
            private char _rDelim;
            private Token _currentToken;

            /// <summary>
            /// The default delimiters are square brackets, but BuildConstructions overwrites both
            /// with the parser's own values before reading. Setting BuilderQuery here also creates
            /// the stream, so _stream is set from construction on.
            /// </summary>
            public Lexis()
            {
                BuilderQuery = String.Empty;
                LeftDelimiter = '[';
                RightDelimiter = ']';
                _currentToken = new Token();
            }

            #region Basic Implementation

            /// <summary>
            /// Take next token from the input stream
            /// </summary>
            /// <returns></returns>
            public Token GetNextToken()
            {
                String lIdent = String.Empty;

                Token lToken = new Token();

                // Each pass runs one state of a finite automaton. States that finish a token
                // return at once; the others set the next state and loop to read another
                // character. An identifier is either a plain run of letters, digits and
                // underscores (state 10, closed by state 7) or a delimited name (states 4, 5 and
                // 6).
                for (int lState = 0; lState >= 0; )
                {
                    switch (lState)
                    {
                        // STATE == 0 - it is an init state
                        case 0:
                            // Every token starts by advancing one character; if that reaches the
                            // end of input, the result is the eof token.
                            _stream.Get();

                            if (_stream.Eof)
                                lState = 8;
                            else if (_stream.Top == ' ')
                                lState = 1;
                            else if (_stream.Top == '.')
                                lState = 2;
                            else if (_stream.Top == ',')
                                lState = 3;
                            else if (_stream.Top == LeftDelimiter)
                            {
                                lState = 4;
                                // The opening delimiter is kept in the identifier text, so "[Order
                                // Items]" yields the Name "[Order Items]" with both brackets.
                                lIdent += _stream.Top;
                            }
                            else if (char.IsLetterOrDigit(_stream.Top) || (_stream.Top == '_'))
                            {
                                lState = 10;
                                lIdent += _stream.Top;
                            }
                            else
                                lState = 9;
                            break;
                        // STATE == 1 - found delimiter
                        case 1:
                            lToken.Type = TokenType.Space;
                            return lToken;
                        // STATE == 2 - found DOT
                        case 2:
                            lToken.Type = TokenType.Dot;
                            return lToken;
                        // STATE == 3 - found comma
                        case 3:
                            lToken.Type = TokenType.Separator;
                            return lToken;
                        // STATE == 4 - possible start of name
                        case 4:
                            _stream.Get();
                            // A delimited name must hold at least one character: "[]", "[[", or
                            // input that ends right after the opening delimiter all yield Error.
                            if (_stream.Eof)
                                lState = 9;
                            else if ((_stream.Top == LeftDelimiter) || (_stream.Top == RightDelimiter))
                                lState = 9;
                            else
                            {
                                lIdent += _stream.Top;
                                lState = 5;
                            }
                            break;
                        // STATE == 5 - name is still going
                        case 5:
                            // Inside delimiters every character except LeftDelimiter is taken,
                            // including spaces, dots and commas, so "[a.b, c]" is one identifier.
                            // Reaching the end before RightDelimiter yields Error.
                            _stream.Get();
                            if (_stream.Eof)
                                lState = 9;
                            else if (_stream.Top == LeftDelimiter)
                                lState = 9;
                            else if (_stream.Top == RightDelimiter)
                            {
                                lIdent += _stream.Top;
                                lState = 6;
                            }
                            else
                                lIdent += _stream.Top;
                            break;
                        // SATE == 6 - lexical text package is over
                        case 6:
                            lToken.Type = TokenType.Ident;
                            lToken.Name = lIdent;
                            return lToken;

                        // STATE == 8 - end of input stream
                        case 8:
                            lToken.Type = TokenType.eof;
                            return lToken;
                        // STATE == 9 - error package
                        case 9:
                            lToken.Type = TokenType.Error;
                            return lToken;
                        // STATE == 10 - back text package and save for future
                        case 10:
                            // Collects further letters, digits and underscores; the first other
                            // character, or the end of input, switches to state 7.
                            _stream.Get();
                            if (_stream.Eof)
                                lState = 7;
                            else if (char.IsLetterOrDigit(_stream.Top) || (_stream.Top == '_'))
                                lIdent += _stream.Top;
                            else
                                lState = 7;
                            break;
                        case 7:
                            // The character that ended the identifier was already consumed, so it
                            // is put back for the next call. In "T1,T2" the comma after T1 is read
                            // again and returned as Separator. At end of input this steps from
                            // Length back to Length-1, so the next Get reaches the end again.
                            _stream.PutBack();
                            lToken.Type = TokenType.Ident;
                            lToken.Name = lIdent;
                            return lToken;
                    }
                }
                lToken.Type = TokenType.Error;
                return lToken;
            }

            /// <summary>
            /// Reset stream
            /// </summary>
            public void Reset()
            {
                _stream.Reset();
            }

            /// <summary>
            /// Fetch the next token in the input stream
            /// </summary>
            /// <returns></returns>
            public bool FetchToken()
            {
                // Returns false as soon as the token just read left the stream at its end. So an
                // eof token never reaches the caller's loop, and neither does an Error raised
                // because a delimited name ran into the end of input; the loop simply stops.
                _currentToken = GetNextToken();
                return (!Eof);
            }
            #endregion

            #region Properties

            public string BuilderQuery
            {
                get { return _strQuery; }
                set
                {
                    _strQuery = value;
                    _stream = new QueryStream(_strQuery);
                }
            }

            public bool Eof
            {
                get { return _stream.Eof; }
            }

            public char LeftDelimiter
            {
                get { return _lDelim; }
                set {_lDelim = value; }
            }

            public char RightDelimiter
            {
                get { return _rDelim; }
                set { _rDelim = value; }
            }

            public Token CurrentToken
            {
                get { return _currentToken; }
            }
            #endregion
        };
        //--------------------------------------

        #region Variables
        private CCSTableRecordCollection _result;
        private string _strQuery;
        /// <summary>
        /// Recreated with its sentinel by Reset, filled by BuildConstructions and emptied by
        /// ParseStack.
        /// </summary>
        private TokenStack _tokenStack;
        /// <summary>
        /// Passed to the lexer on every parse. Until they are set both hold '\0', so a '[' in the
        /// query lexes as Error instead of opening a name.
        /// </summary>
        private char leftDelimiter;
        private char rightDelimiter;
        #endregion

        public BuilderQueriesParser()
        {
            // Tables stays null until the first Parse or Reset call.
            _result = null;
            _strQuery = null;
        }

        #region Basic Implementation
        /// <summary>
        /// PUBLIC
        /// Entry point in the parsing of the builder query
        /// </summary>
        /// <returns></returns>
        public bool Parse()
        {
            // Reset runs first so each call starts with an empty Tables and a stack holding only
            // the sentinel. A null or empty query therefore returns false with Tables empty, not
            // null.
            Reset();

            if (string.IsNullOrEmpty(BuilderQuery))
                return false;
            // ParseStack runs only after the whole query was accepted, so a rejected query leaves
            // Tables empty.
            if (!BuildConstructions())
                return false;
            return ParseStack();
        }

        /// <summary>
        /// PUBLIC
        /// Reset parser
        /// </summary>
        public void Reset()
        {
            _result = new CCSTableRecordCollection();
            _tokenStack = new TokenStack();
        }

        /// <summary>
        /// PRIVATE
        /// Build initial constructions
        /// </summary>
        /// <returns></returns>
        private bool BuildConstructions()
        {
            // The states mean: qEmpty expects an identifier (at the start or after a comma);
            // qTname follows the first identifier; qDot follows a dot; qSchema follows the
            // identifier after the dot; qAlias follows a space after a name; qValias follows the
            // alias.
            const int qEmpty = 0; // точка входа и состояние после разделителя
            const int qTname = 1; // имя схемы или таблицы
            const int qDot = 2; // имя схемы или таблицы
            const int qSchema = 3; // имя схемы или таблицы
            const int qAlias = 4; // псевдоним или разделитель
            const int qValias = 5; // псевдоним

            CCSTableRecordCollection lTables = new CCSTableRecordCollection();
            Lexis lLexis = new Lexis();

            // The lexer uses the parser's delimiters in place of its own bracket defaults.
            lLexis.LeftDelimiter = leftDelimiter;
            lLexis.RightDelimiter = rightDelimiter;

            int lStatus = qEmpty;

            lLexis.BuilderQuery = BuilderQuery;
            // Only identifier, dot and comma tokens are pushed; spaces only change the state. For
            // "dbo.T1 a, T2" the stack becomes sentinel, dbo, dot, T1, a, comma, T2. Any token not
            // allowed in the current state, Error included, rejects the whole query at once.
            while (lLexis.FetchToken())
            {
                switch (lStatus)
                {
                    case qEmpty:
                        switch (lLexis.CurrentToken.Type)
                        {
                            // Spaces before a name are skipped, such as the one after the comma in
                            // "A, B".
                            case TokenType.Space:
                                break;
                            case TokenType.Ident:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qTname;
                                break;
                            default:
                                return false;
                        }
                        break;
                    case qTname:
                        switch (lLexis.CurrentToken.Type)
                        {
                            case TokenType.Space:
                                // A space after the first name leads either to an alias or to
                                // trailing spaces before a comma.
                                lStatus = qAlias;
                                break;
                            case TokenType.Dot:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qDot;
                                break;
                            case TokenType.Separator:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qEmpty;
                                break;
                            default:
                                return false;
                        }
                        break;
                    case qDot:
                        switch (lLexis.CurrentToken.Type)
                        {
                            case TokenType.Ident:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qSchema;
                                break;
                            default:
                                return false;
                        }
                        break;
                    // A second dot is not accepted here, so a reference has at most two dotted
                    // parts.
                    case qSchema:
                        switch (lLexis.CurrentToken.Type)
                        {
                            case TokenType.Space:
                                lStatus = qAlias;
                                break;
                            case TokenType.Separator:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qEmpty;
                                break;
                            default:
                                return false;
                        }
                        break;
                    // A dot here is rejected, so "dbo . T1" with spaces around the dot fails.
                    case qAlias:
                        switch (lLexis.CurrentToken.Type)
                        {
                            case TokenType.Space:
                                break;
                            case TokenType.Separator:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qEmpty;
                                break;
                            case TokenType.Ident:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qValias;
                                break;
                            default:
                                return false;
                        }
                        break;
                    // After the alias only spaces or a comma may follow; a second alias word is
                    // rejected.
                    case qValias:
                        switch (lLexis.CurrentToken.Type)
                        {
                            case TokenType.Space:
                                break;
                            case TokenType.Separator:
                                _tokenStack.Push(lLexis.CurrentToken);
                                lStatus = qEmpty;
                                break;
                            default:
                                return false;
                        }
                        break;
                }
            }

            // Input may end after a name, an alias or trailing spaces. It is rejected if it ends
            // in qEmpty or qDot, so "A,", "dbo." and a query of only spaces all return false.
            return ((lStatus == qTname) || (lStatus == qSchema) || (lStatus == qAlias) || (lStatus == qValias));
        }

        /// <summary>
        /// PRIVATE
        /// The depth analysis of the stack
        /// </summary>
        /// <returns></returns>
        private bool ParseStack()
        {
            // Pops tokens from the last one pushed back down to the sentinel, so within each table
            // the alias comes first, then the name, then the dot and the part written before it.
            // Because a Separator closes the current record, the result lists tables in reverse
            // query order.
            CCSTableRecord lTable = new CCSTableRecord();

            while (_tokenStack.Count > 0)
            {
                // танц на костях (tm)
                Token lToken = _tokenStack.Pop();

                switch (lToken.Type)
                {
                    case TokenType.Dot:
                        {
                            // The identifier below a dot is the one written before it, so in
                            // "dbo.T1" Schema becomes "dbo" and Name "T1". It is popped here so
                            // the Ident case never sees it.
                            if (_tokenStack.Peek().Type == TokenType.Ident)
                            {
                                lTable.Schema = _tokenStack.Pop().Name;
                                break;
                            }
                            else
                                return false;
                        }
                    case TokenType.Separator:
                        {
                            // For "dbo.T1 a, T2": popping T2 sets Name and the comma adds {T2}.
                            // Then a becomes Alias, T1 becomes Name and dbo becomes Schema, and
                            // the sentinel adds {dbo, T1, a}. Tables ends as T2 followed by
                            // dbo.T1.
                            _result.Add(lTable);
                            lTable = new CCSTableRecord();
                        }
                        break;
                    case TokenType.Ident:
                        // if it is a space delimiter between tables...
                        if (_tokenStack.Peek().Type == TokenType.Ident)
                            lTable.Alias = lToken.Name;
                        else
                            lTable.Name = lToken.Name;
                        break;
                    default:
                        // Space, Error and eof tokens are never pushed, so this branch only guards
                        // the stack's contents.
                        return false;
                }
            }

            return true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// PUBLIC
        /// Set/get builder query
        /// </summary>
        public string BuilderQuery
        {
            get { return _strQuery; }
            set
            {
                // Only stored; the lexer reads it on the next Parse call.
                _strQuery = value;
            }
        }

        /// <summary>
        /// PUBLIC
        /// Get collection or records about used tables in the query
        /// </summary>
        public CCSTableRecordCollection Tables
        {
            // Parse replaces this with a new collection, so a reference taken earlier keeps the
            // previous results.
            get { return _result; }
            protected set{_result = value;}
        }

        public char LeftDelimiter
        {
            get { return leftDelimiter; }
            set { leftDelimiter = value; }
        }

        public char RightDelimiter
        {
            get { return rightDelimiter; }
            set { rightDelimiter = value; }
        }
        #endregion
    };
}
