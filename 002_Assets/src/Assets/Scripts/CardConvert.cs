/*
 * Converts packed card codes to a 0-based index (suit*15 + rank - 1) and to a comparable weight,
 * and sorts lists by that weight. In a code the rank is in the low five bits and the suit sits
 * above them. SortCard and SortCardReverse recompute both values for every comparison, swap
 * elements of the passed list in place and return that same list. MakeCardNumToChar packs a suit
 * and rank back into a code.
 */
using UnityEngine;
using System.Collections.Generic;


public class CardConvert 
{
    public static List<int> SortCard(List<int> cardVector)
    {
        for (int i = 0; i < cardVector.Count - 1; i++)
        {
            for (int j = i + 1; j < cardVector.Count; j++)
            {
                // Puts the higher weight first, so jokers (weights 25 and 26) sort ahead of aces
                // (14). The sort is not stable: with weights [1a, 1b, 2], the result is [2, 1b,
                // 1a].
                if (CheckCardValue(MakeCharToCardNum(cardVector[i])) < CheckCardValue(MakeCharToCardNum(cardVector[j])))
                {
                    int t = cardVector[i];
                    cardVector[i] = cardVector[j];
                    cardVector[j] = t;
                }
            }
        }
        return cardVector;
    }

    public static List<int> SortCardReverse(List<int> cardVector)
    {
        for (int i = 0; i < cardVector.Count - 1; i++)
        {
            for (int j = i + 1; j < cardVector.Count; j++)
            {
                if (CheckCardValue(MakeCharToCardNum(cardVector[i])) > CheckCardValue(MakeCharToCardNum(cardVector[j])))
                {
                    int t = cardVector[i];
                    cardVector[i] = cardVector[j];
                    cardVector[j] = t;
                }
            }
        }
        return cardVector;
    }

	public static int MakeCharToCardNum(int cCard) 
    {
		// Example: code 0x23 gives rank 3 and suit 1, so the index is 15 + 3 - 1 = 17, which
		// CheckCardValue turns into weight 3.
		int iNum = cCard & 0x1F;
		int iColor = cCard >> 5;
		if (iNum == 0x0E || iNum == 0x0F)  //小鬼//大鬼
            return -1;
		// Jokers return 13 and 14 whatever the suit bits are, which lands them on cases 13 and 14
		// of CheckCardValue.
		if (iNum == 0x10) //小王
            return 13;
		if (iNum == 0x11) //大王
            return 14;

		if (iNum != 0x10 && iNum != 0x11)
		    return iColor*15 + iNum - 0x01;
		else
            return -1;
	}
      
    public static int CheckCardValue(int iCardNum)
    {
        int iCardValue = 0;
        // An index of -1 gives -1 % 15 = -1 in C#, so no case matches and the weight stays 0.
        switch (iCardNum % 15) {
            case 0: // 14(A)
                iCardValue = 14;
                break;
            case 1: // 2
                iCardValue = 2;
                break;
            case 2: // 3
                iCardValue = 3;
                break;
            case 3: // 4
                iCardValue = 4;
                break;
            case 4: // 5
                iCardValue = 5;
                break;
            case 5: // 6
                iCardValue = 6;
                break;
            case 6: // 7
                iCardValue = 7;
                break;
            case 7: // 8
                iCardValue = 8;
                break;
            case 8: // 9
                iCardValue = 9;
                break;
            case 9: // 10
                iCardValue = 10;
                break;
            case 10: // 11
                iCardValue = 11;
                break;
            case 11: // 12
                iCardValue = 12;
                break;
            case 12: // 13
                iCardValue = 13;
                break;
            case 13: //小王
                iCardValue = 25;
                break;
            case 14: // 大王
                iCardValue = 26;
                break;
        }
        return iCardValue;
    }

    //牌值及花色转成char类型
    public static int MakeCardNumToChar(int iCardType, int iCardValue)
    {
        int iCard;
        int cColor = iCardType;
        int cNum = iCardValue;
        if (cNum == 14) //A是1
            cNum = 1;
        if (cNum == 15) //小鬼编号是2
            cNum = 2;
        // Example: suit 2 with value 14 becomes rank 1, giving 1 | 64 = 65. MakeCharToCardNum maps
        // 65 back to index 30, whose weight is 14.
        iCard = cNum|(cColor << 5);
        return iCard;
    }
}
