/*
 * Builds and reads deck-sharing QR codes. GenerateQRCodeText writes a deck as dot-separated deck
 * type, main class, optional subclass and card hash ids, followed by a language suffix, and
 * CreateQrCodeTexture renders any string as a ZXing QR texture. DecodeContentText gets text back
 * out of camera pixels. SetDeckFromQRCodeText accepts text that starts with a deck-share URL head,
 * parses it, and on success stores the result in the static deckDataFromQRCode. That field is the
 * only shared state, and it changes only when the method returns true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace Wizard
{
public class QRCodeUtility
{
    public const int SIZE_SMALL = 207;
    public const int SIZE_BIG = 508;
    public const int BIGQRCODE_TEXTURE_WIDGIT_SIZE = 400;

    private const string NORMAL_URL_TAIL = "/deck/";
    private const string CROSSOVER_URL_TAIL = "/deck_co/";
    /// <summary>
    /// Matches "?lang=" followed by word characters up to the end, or by "zh-tw", whose hyphen is
    /// not a word character.
    /// </summary>
    private const string LANGUAGE_REG = "\\?lang=(\\w+$|zh-tw)";

    /// <summary>
    /// QRコード内のデッキ情報
    /// </summary>
    public static DeckDataFromQRCode deckDataFromQRCode;
    public struct DeckDataFromQRCode
    {
        public CardBasePrm.ClanType ClanId;
        public CardBasePrm.ClanType SubClanId;
        public bool IsSubClassSet;
        public Wizard.Format Format;
        public int[] CardIds;

        public DeckDataFromQRCode(Wizard.Format format, 
                                  CardBasePrm.ClanType clanId,
                                  CardBasePrm.ClanType subClanId,
                                  int[] cardIds)
        {
            ClanId = clanId;
            CardIds = cardIds;
            SubClanId = subClanId;
            // Holds whether the subclass is a usable clan; for normal deck URLs the subclass stays
            // NONE.
            IsSubClassSet = CardBasePrm.ClanTypeIsUseable(subClanId);
            Format = format;
        }
    }

    /// <summary>
    /// Uses error correction level L; the writer's pixel array is copied into an uncompressed
    /// ARGB32 texture with no mipmaps, and Apply uploads it before the texture is returned.
    /// </summary>
    public static Texture2D CreateQrCodeTexture(int width, int height, string content)
    {
        BarcodeWriter writer = new BarcodeWriter {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions {
                ErrorCorrection = ErrorCorrectionLevel.L,
                Width = width,
                Height = height
            }
        };

        Texture2D qrCodeTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);

        Color32[] encodedColors = writer.Write(content);
        qrCodeTexture.SetPixels32(encodedColors);
        qrCodeTexture.Apply();

        return qrCodeTexture;
    }

    /// <summary>
    /// QRコードに埋め込むテキストを作成する
    /// </summary>
    /// <param name="deckList">デッキに編成されたカード達</param>
    /// <param name="clanType">プレイヤーのメインクラス</param>
    /// <param name="classSet">プレイヤーのクラスセット、使用している場合のみ指定</param>
    /// <param name="formatBehavior">情報を収納するフォーマットのインターフェース</param>
    /// <returns>QRコードに埋め込むテキスト</returns>
    public static string GenerateQRCodeText(List<int> deckList, CardBasePrm.ClanType? clanType,
        ClassSet classSet, IFormatBehavior formatBehavior, Wizard.Format format)
    {
        // When the format uses a subclass, classSet must be non-null, because its SubClass is read
        // with no fallback.
        bool useSubClass = formatBehavior.UseSubClass;

        StringBuilder builder = UIUtil.GetTempStringBuilder();

        // デッキ種別
        builder.Append(((int)formatBehavior.DeckCodeType).ToString()).Append(".");

        // The main class comes from classSet when it is given, otherwise from clanType, which must
        // then have a value.
        builder.Append(classSet != null ? ((int)classSet.MainClass).ToString() : ((int)clanType.Value).ToString()).Append(".");

        // サブクラス
        if (useSubClass)
        {
            builder.Append(((int)classSet.SubClass).ToString()).Append(".");
        }

        CardMaster cardMaster = CardMaster.GetInstance(formatBehavior.CardMasterId);

        // デッキに編成されたカード達
        for (int i = 0; i < deckList.Count; i++)
        {
            // Each card is first mapped to its normal version, so alternate versions of a card
            // encode to the same hash id.
            int normalCardId = cardMaster.GetCardParameterFromId(deckList[i]).NormalCardId;
            builder.Append(cardMaster.GetCardParameterFromId(normalCardId).CardHashId);
            // Dots go only between cards. A deck type 1, class 3 deck with hashes "abc" and "def"
            // and Japanese text gives "1.3.abc.def?lang=ja"; the URL head is not part of this
            // text.
            if (i != deckList.Count - 1)
            {
                builder.Append(".");
            }
        }

        // 言語情報
        builder.Append("?lang=").Append(GetLanguageCode());

        return builder.ToString();
    }

    /// <summary>
    /// Maps the text language setting to the lang code; simplified Chinese also maps to "en", and
    /// any unlisted setting returns an empty string, which LANGUAGE_REG does not match.
    /// </summary>
    public static string GetLanguageCode()
    {
        string value = "";
        switch (Cute.CustomPreference.GetTextLanguage())
        {
            case "Eng":
            case "Chs":
                value = "en";
                break;
            case "Jpn":
                value = "ja";
                break;
            case "Ger":
                value = "de";
                break;
            case "Fre":
                value = "fr";
                break;
            case "Ita":
                value = "it";
                break;
            case "Cht":
                value = "zh-tw";
                break;
            case "Kor":
                value = "ko";
                break;
            case "Spa":
                value = "es";
                break;
        }
        return value;
    }

    /// <summary>
    /// QRコード情報をデコードする(bitmapがnullの場合は空文字を返す)
    /// </summary>
    /// <param name="webCamTexture">QRコードをデコードする対象</param>
    /// <returns></returns>
    public static string DecodeContentText(WebCamTexture webCamTexture)
    {
        // A null camera texture gives an empty string instead of a decode attempt.
        if (webCamTexture == null) return string.Empty;

        return DecodeContentText(webCamTexture.GetPixels32(), webCamTexture.width, webCamTexture.height);
    }

    /// <summary>
    /// QRコード情報をデコードする(bitmapがnullの場合は空文字を返す)
    /// </summary>
    /// <param name="pixels">QRコードをデコードする対象</param>
    /// <param name="width">横幅</param>
    /// <param name="height">高さ</param>
    /// <returns></returns>
    public static string DecodeContentText(Color32[] pixels, int width, int height)
    {
        BarcodeReader reader = new BarcodeReader();

        Result result = null;
        // Decode errors are logged and treated like no code found, so callers only ever receive
        // text or an empty string.
        try
        {
            result = reader.Decode(pixels, width, height);
        }
        catch (Exception e)
        {
            LocalLog.AccumulateTraceLog("#699501 :" + e);
        }
        if (result == null) return string.Empty;

        return result.Text;
    }

    /// <summary>
    /// Returns false, without touching deckDataFromQRCode, unless the text starts with the normal
    /// or crossover head and carries a lang suffix.
    /// </summary>
    public static bool SetDeckFromQRCodeText(string qrCodeText, CardMaster.CardMasterId cardMasterId)
    {
        bool isSuccess = false;

        string normalUrl = Wizard.Sns.ClickConversion.DECK_SHARE_HEAD + NORMAL_URL_TAIL;
        string crossoverUrl = Wizard.Sns.ClickConversion.DECK_SHARE_HEAD + CROSSOVER_URL_TAIL;
        bool isNormalUrl = qrCodeText.StartsWith(normalUrl);
        bool isCrossoverUrl = qrCodeText.StartsWith(crossoverUrl);

        if ((!isNormalUrl && !isCrossoverUrl) ||
            !System.Text.RegularExpressions.Regex.IsMatch(qrCodeText, LANGUAGE_REG)) return isSuccess;

        if (isNormalUrl)
        {
            qrCodeText = System.Text.RegularExpressions.Regex.Replace(qrCodeText, normalUrl, "");
        }
        else if (isCrossoverUrl)
        {
            qrCodeText = System.Text.RegularExpressions.Regex.Replace(qrCodeText, crossoverUrl, "");
        }

        // After the head and suffix are removed, "1.3.abc.def" splits into ["1","3","abc","def"]:
        // deck type, class, then cards from index 2, or from index 3 on crossover URLs, where
        // index 2 is the subclass.
        qrCodeText = System.Text.RegularExpressions.Regex.Replace(qrCodeText, LANGUAGE_REG, "");

        string[] cardHashIdList = qrCodeText.Split('.');

        CardBasePrm.ClanType clanId = CardBasePrm.ClanType.NONE;
        CardBasePrm.ClanType subClanId = CardBasePrm.ClanType.NONE;
        Wizard.Format format = Wizard.Format.Max;
        try
        {
            format = GetFormatFromDeckCodeType((GenerateDeckCodeTask.SubmitDeckType)int.Parse(cardHashIdList[0]));
            clanId = (CardBasePrm.ClanType)int.Parse(cardHashIdList[1]);
            if (isCrossoverUrl)
            {
                subClanId = (CardBasePrm.ClanType)int.Parse(cardHashIdList[2]);
            }
            // Only main classes 1 through 9 are accepted; the subclass is not range-checked here.
            if (((int)clanId < 1) || ((int)clanId > 9))
            {
                return isSuccess;
            }
        }
        catch (Exception e)
        {
            if (cardHashIdList.Length >= 3)
            {
                Debug.LogError("フォーマット: " + cardHashIdList[0] + "、クラス: " + cardHashIdList[1] + "、サブクラス: " + cardHashIdList[2] + "のいずれかの情報取得に失敗。" + e);
            }
            else
            {
                Debug.LogError("cardHashIdListの長さが" + cardHashIdList.Length + "です。" + e);
            }
            return isSuccess;
        }

        List<int> cardList = new List<int>();
        int startIndex = 2;
        if (isCrossoverUrl) startIndex = 3;
        // Any hash that cannot be resolved, or a card id that does not exist, rejects the whole
        // deck. Text with no card fields still succeeds with an empty card list.
        for (int i = startIndex; i < cardHashIdList.Length; i++)
        {
            try
            {
                int serialId = CardMaster.GetInstance(cardMasterId).GetCardParamFromCardHashId(cardHashIdList[i]).CardId;
                if (!CardMaster.GetInstance(cardMasterId).CardExists(serialId)) return isSuccess;
                cardList.Add(serialId);
            }
            catch (Exception e)
            {
                Debug.LogError("カードリストの" + i + "番目要素の取得に失敗。" + e);
                return isSuccess;
            }
        }

        deckDataFromQRCode = new DeckDataFromQRCode(format, clanId, subClanId, cardList.ToArray());
        isSuccess = true;
        return isSuccess;
    }

    /// <summary>
    /// Any deck type other than NORMAL or Crossover maps to Format.Max, which the caller still
    /// accepts.
    /// </summary>
    public static Wizard.Format GetFormatFromDeckCodeType(GenerateDeckCodeTask.SubmitDeckType type)
    {
        switch (type)
        {
            case GenerateDeckCodeTask.SubmitDeckType.NORMAL:
                return Wizard.Format.Unlimited;
            case GenerateDeckCodeTask.SubmitDeckType.Crossover:
                return Wizard.Format.Crossover;
            default:
                return Wizard.Format.Max;
        }
    }
}
}
