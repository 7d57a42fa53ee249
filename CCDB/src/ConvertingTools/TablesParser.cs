/*
 * Splits a table list such as "dbo.Orders o, Customers" into tableName entries that carry a
 * schema, a name and an alias. GetToken is a character-level state machine. Each call returns one
 * identifier, separator or end token and moves m_strIndex forward. Parse drives a second state
 * machine over those tokens. It pushes identifier text onto one stack and the role of each value
 * onto a parallel stack, then unwinds both stacks after END to build the entries. Parse starts
 * reading at m_strIndex and never rewinds it, so a second run on the same instance needs Reset and
 * then Input.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CCDB.ConvertingTools {
    class TablesParser {

        /// <summary>
        /// One lexer result: the exact substring read and its kind. Quoted names keep their quotes
        /// or brackets, and the text is empty for END.
        /// </summary>
        private struct Token {
            public string token;
            public TokenType tokenType;
        }

        /// <summary>
        /// ID covers both bare and quoted names, SEPARATOR is a single '.' or ',', and END is
        /// returned once the text is used up.
        /// </summary>
        private enum TokenType {
            ID,
            SEPARATOR,
            END
        }

        /// <summary>
        /// Role tags pushed in parallel with the value stack. NAME, SCHEMA and ALIAS each pair with
        /// one pushed value, while RECORD pairs with none and marks where one table entry ends.
        /// </summary>
        private enum IdType {
            NAME,
            SCHEMA,
            ALIAS,
            RECORD
        }

        /// <summary>
        /// Text being parsed. Reset sets it to null, and then Parse and GetToken do nothing until
        /// Input is set again.
        /// </summary>
        string m_input;
        /// <summary>
        /// Null until Parse runs on non-null input; each such run replaces it with a new
        /// collection.
        /// </summary>
        Collection<tableName> m_output;
        /// <summary>
        /// GetToken resets this to 0 on every call, so it carries nothing from one token to the
        /// next.
        /// </summary>
        int m_lexState;
        /// <summary>
        /// Parse sets this to 0 at the start of each run.
        /// </summary>
        int m_synState;

        /// <summary>
        /// Index of the next character GetToken reads. It only moves forward across calls and goes
        /// back to 0 only in the constructors and Reset.
        /// </summary>
        int m_strIndex;


        public TablesParser() {
            m_input = "";
            m_output = null;
            m_lexState = 0;
            m_strIndex = 0;
        }

        public TablesParser(string input) {
            m_input = input;
            m_output = null;
            m_lexState = 0;
            m_strIndex = 0;
        }

        /// <summary>
        /// Only replaces the text and does not rewind m_strIndex, so an instance that has already
        /// parsed needs Reset before this.
        /// </summary>
        public string Input {
            set {
                m_input = value;
            }
        }

        /// <summary>
        /// Entries come out in reverse order of the input list, because Parse unwinds its stacks
        /// from the top.
        /// </summary>
        public Collection<tableName> Output {
            get {
                return m_output;
            }
        }

        /// <summary>
        /// States: 0 waits for a first name, 1 follows one name, 2 follows a '.', 3 follows
        /// schema.name, and 4 follows an alias. Example: "dbo.t1 a, t2" pushes the values dbo, t1,
        /// a, t2 and the tags SCHEMA, NAME, ALIAS, RECORD, NAME, RECORD. Unwinding then yields t2
        /// first, followed by dbo.t1 with alias a. Nothing happens when the input is null.
        /// </summary>
        public void Parse() {
            if (null != m_input) {

                m_output = new Collection<tableName>();
                m_synState = 0;

                Stack<string> valStack = new Stack<string>();
                Stack<IdType> idStack = new Stack<IdType>();

                Token t;
                do {
                    t = GetToken();
                    switch (m_synState) {
                        // Any token other than an ID is skipped here, so leading or doubled
                        // separators are ignored.
                        case 0:
                            if (t.tokenType == TokenType.ID) {
                                m_synState = 1;
                                valStack.Push(t.token);
                            }
                            break;
                        case 1:
                            switch (t.tokenType) {
                                // A second bare name right after the first means the first value
                                // was the table name and this one is its alias.
                                case TokenType.ID:
                                    m_synState = 4;
                                    valStack.Push(t.token);
                                    idStack.Push(IdType.NAME);
                                    break;
                                case TokenType.SEPARATOR:
                                    // A '.' turns the first value into a schema, while a ','
                                    // closes an entry that has only a name.
                                    if (t.token == ".") {
                                        m_synState = 2;
                                        idStack.Push(IdType.SCHEMA);
                                    }
                                    else if (t.token == ",") {
                                        m_synState = 0;
                                        idStack.Push(IdType.NAME);
                                        idStack.Push(IdType.RECORD);
                                    }
                                    break;
                                // Text that ends right after one name closes that entry the same
                                // way a ',' does.
                                case TokenType.END:
                                    if (t.tokenType == TokenType.END) {
                                        idStack.Push(IdType.NAME);
                                        idStack.Push(IdType.RECORD);
                                    }
                                    break;
                            }
                            break;
                        case 2:
                            // The name after the '.' is pushed, and a separator here is skipped.
                            if (t.tokenType == TokenType.ID) {
                                m_synState = 3;
                                valStack.Push(t.token);
                            }
                            break;
                        case 3:
                            // The value before this token is the table name whatever the token is,
                            // so NAME is pushed before the switch.
                            idStack.Push(IdType.NAME);

                            switch (t.tokenType) {
                                case TokenType.ID:
                                    m_synState = 4;
                                    valStack.Push(t.token);
                                    break;
                                case TokenType.SEPARATOR:
                                    // Any separator, a second '.' included, ends the entry here.
                                    idStack.Push(IdType.RECORD);
                                    m_synState = 0;
                                    break;
                                case TokenType.END:
                                    idStack.Push(IdType.RECORD);
                                    break;
                            }
                            break;
                        case 4:
                            // The token after an alias is not examined. Whatever it is, an extra
                            // name included, it is consumed without being stored, and the entry is
                            // closed.
                            idStack.Push(IdType.ALIAS);
                            idStack.Push(IdType.RECORD);
                            m_synState = 0;
                            break;
                    }
                } while (t.tokenType != TokenType.END);


                // Drops the trailing RECORD pushed at END, so the last entry is added once by the
                // Add after the loop. This relies on at least one ID having been read. With empty
                // input, idStack is empty and the output is left empty.
                if (idStack.Count == 0) return;
                idStack.Pop();
                tableName cTable = new tableName();

                // Tags pop in reverse push order, so each popped tag meets its own value on
                // valStack. A RECORD adds the entry built so far and starts a new one.
                while (idStack.Count > 0) {
                    switch (idStack.Pop()) {
                        case IdType.ALIAS:
                            cTable.Alias = valStack.Pop();
                            break;
                        case IdType.NAME:
                            cTable.Name = valStack.Pop();
                            break;
                        case IdType.SCHEMA:
                            cTable.Schema = valStack.Pop();
                            break;
                        case IdType.RECORD:
                            m_output.Add(cTable);
                            cTable = new tableName();
                            break;
                        default:
                            break;
                    }
                }

                // Each RECORD adds the entry assembled above it on the stack, so the bottom entry,
                // which is the first in the input, is added here.
                m_output.Add(cTable);


            }
        }

        /// <summary>
        /// Clears input and output and rewinds the read position. Input must be set again before
        /// Parse does anything.
        /// </summary>
        public void Reset() {
            m_input = null;
            m_output = null;
            m_lexState = 0;
            m_strIndex = 0;
        }

        /// <summary>
        /// Scans from m_strIndex. In state 0, spaces are skipped by moving the token start tSP. A
        /// quote or '[' leads to state 1, '.' or ',' to state 5, end of text to state 8, and
        /// anything else to state 6. Each state change takes effect on the next character, so the
        /// token is cut one step later. m_strIndex ends just past a quoted name or separator, or on
        /// the character that ended a bare name.
        /// </summary>
        private Token GetToken() {
            Token t;
            t.tokenType = TokenType.END;
            m_lexState = 0;
            t.token = "";

            bool eoTl = true;
            int tSP = m_strIndex;
            int i = m_strIndex - 1;

            if (null != m_input) {
                do {
                    ++i;
                    switch (m_lexState) {
                        case 0:
                            if (m_input.Length == i) m_lexState = 8;
                            else if ('\'' == m_input[i]) m_lexState = 1;
                            else if ('[' == m_input[i]) m_lexState = 1;
                            else if ('.' == m_input[i]) m_lexState = 5;
                            else if (',' == m_input[i]) m_lexState = 5;
                            else if (' ' == m_input[i]) {
                                tSP = tSP + 1;
                                m_lexState = 0;
                            }
                            else m_lexState = 6;
                            break;
                        // A quoted name runs until the next quote or ']', and spaces inside it are
                        // kept.
                        case 1:
                            if (m_input.Length == i) m_lexState = 2;
                            else if ('\'' == m_input[i]) m_lexState = 2;
                            else if (']' == m_input[i]) m_lexState = 2;
                            break;
                        case 2:
                            // Here i is one past the closing character, so the substring keeps
                            // both delimiters: "[Order Details]" yields the whole bracketed text.
                            t.token = m_input.Substring(tSP, i - tSP);
                            t.tokenType = TokenType.ID;
                            eoTl = false;
                            break;
                        case 3:
                            break;
                        case 4:
                            break;
                        case 5:
                            // Here i is one past the separator, so the token is that single
                            // character.
                            t.token = m_input.Substring(tSP, i - tSP);
                            t.tokenType = TokenType.SEPARATOR;
                            eoTl = false;
                            break;
                        case 6:
                            // A bare name ends at the end of the text, '.', ',' or a space. A
                            // quote or bracket inside it stays part of the name.
                            if (m_input.Length == i) m_lexState = 7;
                            else if ('.' == m_input[i]) m_lexState = 7;
                            else if (',' == m_input[i]) m_lexState = 7;
                            else if (' ' == m_input[i]) m_lexState = 7;
                            break;
                        case 7:
                            // Steps back onto the terminator so it is left out of the name and
                            // read again by the next call. For "t1 a", the first call returns "t1"
                            // and leaves m_strIndex on the space.
                            --i;
                            t.token = m_input.Substring(tSP, i - tSP);
                            t.tokenType = TokenType.ID;
                            eoTl = false;
                            break;
                        case 8:
                            t.tokenType = TokenType.END;
                            eoTl = false;
                            break;
                        default:
                            break;
                    }
                } while (eoTl);

                m_strIndex = i;
            }

            return t;
        }
    }
}
