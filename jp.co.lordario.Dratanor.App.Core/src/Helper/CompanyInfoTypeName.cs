/*
 * Maps each company-info retrieval type from the web service's enumeration to the Japanese label
 * shown to users. The class has only a private constructor, so GetName is reached only through the
 * class name, and unlisted values fall through to a fixed "unknown" label.
 */
using Ws = jp.co.lordario.Dratanor.App.Core.ws;

namespace jp.co.lordario.Dratanor.App.Core.Helper
{
    /// <summary>
    /// 企業情報の取得タイプを表す表示用の文字列を作る
    /// </summary>
    public class CompanyInfoTypeName
    {
        private CompanyInfoTypeName() { }
        public static string GetName(Ws.CompanyInfoService.CompanyInfoType infoType)
        {
            switch (infoType)
            {
                case Ws.CompanyInfoService.CompanyInfoType.Basic:
                    return "株価･基本情報";
                case Ws.CompanyInfoService.CompanyInfoType.Company:
                    return "企業情報";
                case Ws.CompanyInfoService.CompanyInfoType.Estimate:
                    return "予想";
                case Ws.CompanyInfoService.CompanyInfoType.Finance:
                    return "財務情報";
                case Ws.CompanyInfoService.CompanyInfoType.Performance:
                    return "投資パフォーマンス";
                case Ws.CompanyInfoService.CompanyInfoType.Rating:
                    return "レーティング";
                case Ws.CompanyInfoService.CompanyInfoType.News:
                    return "ニュース";
                case Ws.CompanyInfoService.CompanyInfoType.Other:
                    return "その他";
                // Any value outside the eight named members, including a number cast to the
                // enumeration, gets this label instead of an exception.
                default:
                    return "不明";
            }
        }
    }
}
