/*
 * Reversibly scrambles a string with a fixed key, character by character, and Decrypt undoes
 * Encrypt by applying the same steps in reverse order. Encrypt swaps adjacent characters in pairs.
 * It then flips the lower four bits of each character and XORs those bits with the lower four bits
 * of the key character at the same position, cycling through the key. Decrypt XORs first, flips
 * the bits back, then repeats the pair swap, which is its own inverse. Both methods write the
 * lengths into static fields on every call.
 */
using System;

namespace UserManagement.Util {
	class EncryptDecrypt {
		private static String m_strKey = "bLAtherSkitCfpqJ";
		/// <summary>
		/// Written at the start of each call to either method and read throughout it; the static
		/// field is shared by all callers.
		/// </summary>
		private static Int32 m_iLengthString;
		private static Int32 m_iLengthKey;

		/// <summary>
		/// Function to Encrypt the source string.
		/// </summary>
		/// <param name="strData">
		/// strData is the string to be encrypted.
		/// </param>
		/// <returns>
		/// Returns the encrypted string of strData.
		/// </returns>
		public static String Encrypt(String strData) {
			char[] m_chDataToEncrypt = strData.ToCharArray();
			m_iLengthString = m_chDataToEncrypt.Length;
			// Strings of 0 or 1 character skip the swap. Odd lengths leave the last character in
			// place: "abc" becomes "bac", while "abcd" becomes "badc".
			if (m_iLengthString > 1) {
				if (m_iLengthString % 2 == 0) {
					// Swapping each pair of adjacent characters
					for (int iChar = 0; iChar < m_iLengthString; iChar += 2) {
						char chSwap = m_chDataToEncrypt[iChar];
						m_chDataToEncrypt[iChar] = m_chDataToEncrypt[iChar + 1];
						m_chDataToEncrypt[iChar + 1] = chSwap;
					} // End of for
				} else {
					// Stops before the last index so the unpaired final character is never swapped
					// past the end.
					for (int iChar = 0; iChar < m_iLengthString - 1; iChar += 2) {
						char chSwap = m_chDataToEncrypt[iChar];
						m_chDataToEncrypt[iChar] = m_chDataToEncrypt[iChar + 1];
						m_chDataToEncrypt[iChar + 1] = chSwap;
					} // End of for
				} // End of if
			}  // End of if

			Int32 iCharCount = 0;
			m_iLengthKey = m_strKey.Length;
			for (int iDataCharacter = 0; iDataCharacter < m_iLengthString; iDataCharacter++) {
				// Wraps the key position, so data longer than the key starts again at the key's
				// first character.
				if (iCharCount == m_iLengthKey)
					iCharCount = 0;
				char chTempData, chTempKey;
				chTempData = m_chDataToEncrypt[iDataCharacter];
				// Complements the low byte while keeping the high byte. The next line combines the
				// original bits 0xF0 with the complemented bits 0x0F. Example: 'A' (0x41) becomes
				// 0x4E before the key step.
				chTempKey = (char)(((int)chTempData & (0xFF00)) | (((~((int)chTempData & 0xFF)) & 0x00FF)));
				m_chDataToEncrypt[iDataCharacter] = (char)((chTempKey & 0x000F) | chTempData & 0x00F0);
				chTempKey = m_strKey[iCharCount];
				// The key mask 0x00F limits the XOR to bits 0 to 3, so the upper four bits of the
				// low byte are unchanged by the whole step.
				m_chDataToEncrypt[iDataCharacter] = (char)(m_chDataToEncrypt[iDataCharacter] ^ (chTempKey & 0x00F));
				// Increments the position variables in the data and keyval
				iCharCount++;
			} // End of for
				// Converts the Array of characters to a string
			return new String(m_chDataToEncrypt).ToString();
		} // End of method

		/// <summary>
		/// Function to Decrypt the encrypted string
		/// </summary>
		/// <param name="strData">
		/// strData is the string to be decrypted.
		/// </param>
		/// <returns>
		/// Returns the decrypted string of the encrypted strData.
		/// </returns>
		public static String Decrypt(String strData) {
			char[] m_chDataToEncrypt = strData.ToCharArray();
			m_iLengthString = m_chDataToEncrypt.Length;
			Int32 iCharCount = 0;
			m_iLengthKey = m_strKey.Length;
			for (int iDataCharacter = 0; iDataCharacter < m_iLengthString; iDataCharacter++) {
				if (iCharCount == m_iLengthKey)
					iCharCount = 0;
				char chTempData, chTempKeyVal;
				chTempData = m_strKey[iCharCount];
				// Undoes the key XOR first, reversing Encrypt's last step, since XOR with the same
				// key bits restores the value.
				m_chDataToEncrypt[iDataCharacter] = (char)(m_chDataToEncrypt[iDataCharacter] ^ (chTempData & 0x00F));
				chTempData = m_chDataToEncrypt[iDataCharacter];
				chTempKeyVal = (char)(~((int)chTempData));
				// Flips the low four bits back, so 0x4E returns to 0x41, while the bits 0xF0 pass
				// through unchanged.
				chTempKeyVal = (char)((((int)chTempData) & (0xFF00)) | (((int)chTempKeyVal & 0xFF)));
				m_chDataToEncrypt[iDataCharacter] = (char)((chTempKeyVal & 0x000F) | chTempData & 0x00F0);
				// Increments the position variables in the data and keyval
				iCharCount++;
			} // End of for
			// Swapping comes last, reversing Encrypt's first step; swapping the same pairs again
			// restores the order, so "bac" becomes "abc".
			if (m_iLengthString > 1) {
				if (m_iLengthString % 2 == 0) {
					for (int iChar = 0; iChar < m_iLengthString; iChar += 2) {
						char chSwap = m_chDataToEncrypt[iChar];
						m_chDataToEncrypt[iChar] = m_chDataToEncrypt[iChar + 1];
						m_chDataToEncrypt[iChar + 1] = chSwap;
					} // End of for
				} else {
					for (int iChar = 0; iChar < m_iLengthString - 1; iChar += 2) {
						char chSwap = m_chDataToEncrypt[iChar];
						m_chDataToEncrypt[iChar] = m_chDataToEncrypt[iChar + 1];
						m_chDataToEncrypt[iChar + 1] = chSwap;
					} // End of for
				} // End of else
			} // End of re-arranging
				// Converts the Array of characters to a string
			return new String(m_chDataToEncrypt).ToString();
		} // End of method
	} // End of class
} // End of namespace
