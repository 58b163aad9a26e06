/*
 * Supplies a portfolio reader and a portfolio writer.
 */
namespace jp.co.lordario.Stock.Portfolio
{
    public interface IPortfolioDataProvider
    {
        IPortfolioReader GetReader();
        IPortfolioWriter GetWriter();
    }
}
