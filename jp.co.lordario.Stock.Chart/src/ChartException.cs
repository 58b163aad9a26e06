using System;

namespace jp.co.lordario.Stock.Chart
{
  /// <summary>
  /// チャートに起因する例外のクラス。
  /// </summary>
  public class ChartException : LordarioException
  {
    /// <summary>
    /// ChartException クラスのインスタンスを初期化します。
    /// </summary>
    public ChartException() { }

    /// <summary>
    /// 指定したエラーメッセージを使用して、ChartException クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="message">例外を説明するエラー メッセージ。</param>
    public ChartException(string message) : base(message) { }

    /// <summary>
    /// 指定したエラー メッセージと、この例外の原因となった内部例外への参照を使用して、
    /// ChartException クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="message">例外を説明するエラー メッセージ。</param>
    /// <param name="innerException">
    /// 現在の例外の原因である例外。innerException パラメータが null 参照 (Visual Basic では Nothing) でない場合、
    /// 現在の例外は、内部例外を処理する catch ブロック内で発生します。
    /// </param>
    public ChartException(string message, Exception innerException) : base(message, innerException) { }

  }
}
