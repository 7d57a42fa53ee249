using System;

namespace ELRINEX
{
	static class Delimiters
	{
		/// <summary>
		/// An identifier needs delimiters only when it is not already wrapped and it holds one of
		/// the symbols or matches a keyword. Null or empty returns false.
		/// </summary>
		public static bool IsDelimitersNeed(
			string id, string ld, string rd, char[] symbols, string[] keywords)
		{
			if (ld == null)
			{
				throw new ArgumentNullException();
			}

			if (rd == null)
			{
				throw new ArgumentNullException();
			}

			if (String.IsNullOrEmpty(id))
			{
				return false;
			}

			// Both delimiters are checked for null before the empty test, so a null ld or rd
			// throws even for an empty id.
			return !IsInDilimiters(id, ld, rd) && (IsContainsSpecificSymbols(id, symbols) || IsKeyword(id, keywords));
		}

		/// <summary>
		/// Determines whether [is contains specific symbols] [the specified id].
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="symbols">Symbols array.</param>
		/// <returns>
		/// 	<c>true</c> if [is contains specific symbols] [the specified id]; otherwise, 
		///		<c>false</c>.
		/// </returns>
		public static bool IsContainsSpecificSymbols(string id, char[] symbols)
		{
			if (String.IsNullOrEmpty(id))
			{
				return false;
			}

			if (symbols == null)
			{
				return false;
			}

			char[] chars = id.ToCharArray();

			// Returns on the first match; the cost is symbols times characters.
			for (int j = 0; j < symbols.Length; j++)
			{
				for (int i = 0; i < chars.Length; i++)
				{
					if (chars[i] == symbols[j])
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether the specified id is keyword.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="keywords">Keywords list.</param>
		/// <returns>
		/// 	<c>true</c> if the specified id is keyword; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsKeyword(string id, string[] keywords)
		{
			if (keywords == null)
			{
				return false;
			}

			if (String.IsNullOrEmpty(id))
			{
				return false;
			}
			for (int i = 0; i < keywords.Length; i++)
			{
				// Keywords match without regard to case, so "select" matches "SELECT".
				if (String.Equals(keywords[i], id, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		public static string AddDelimiters(string id, string ld, string rd)
		{
			if (ld == null)
			{
				throw new ArgumentNullException();
			}

			if (rd == null)
			{
				throw new ArgumentNullException();
			}

			if (String.IsNullOrEmpty(id))
			{
				return id;
			}

			// Example: "my col" with "[" and "]" gives "[my col]"; an id that is already wrapped
			// is wrapped again.
			return ld + id + rd;
		}

		public static string RemoveDelimiters(string id, string ld, string rd)
		{
			if (ld == null)
			{
				throw new ArgumentNullException();
			}

			if (rd == null)
			{
				throw new ArgumentNullException();
			}

			if (String.IsNullOrEmpty(id))
			{
				return id;
			}

			if (!IsInDilimiters(id, ld, rd))
			{
				return id;
			}

			// Example: "[a]" with "[" and "]" gives Substring(1, 3 - 1 - 1), that is "a".
			return id.Substring(ld.Length, id.Length - ld.Length - rd.Length);
		}

		public static bool IsInDilimiters(string id, string ld, string rd)
		{
			if (ld == null)
			{
				throw new ArgumentNullException();
			}

			if (rd == null)
			{
				throw new ArgumentNullException();
			}

			if (String.IsNullOrEmpty(id))
			{
				return false;
			}

			// The length test requires at least one character between the delimiters, so "[]" or a
			// lone quote is not treated as wrapped and Substring is never given a negative length.
			return id.StartsWith(ld) && id.EndsWith(rd) && id.Length > ld.Length + rd.Length;
		}
	}
}
