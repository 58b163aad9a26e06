using System;
using jp.co.lordario.Dratanor;
using System.Windows.Forms;

namespace jp.co.lordario.Dratanor.Controls {
    /// <summary>
    /// チャートManagerクラスのMouseMove,MouseMove5秒,MouseMove10秒用イベントハンドラのデータを表すクラスのクラスオブジェクト
    /// </summary>
    public class ChartMouseMoveEventArgs : EventArgs {
        /// <summary>
        /// ZDataのフィールド
        /// </summary>
        private IDratanorStockData _zdata;
        /// <summary>
        /// dataIndexのフィールド
        /// </summary>
        private int _dataIndex;
        /// <summary>
        /// stockPriceのフィールド
        /// </summary>
        private double _stockPrice;
        /// <summary>
        /// MouseEventArgのフィールド
        /// </summary>
        private MouseEventArgs _me;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="zd">株価データ</param>
        /// <param name="dataIndex">データのインデックス</param>
        /// <param name="stockPrice">価格</param>
        /// <param name="me">マウスイベントデータ</param>
        public ChartMouseMoveEventArgs(IDratanorStockData zd, int dataIndex, double stockPrice, MouseEventArgs me) {
            // No argument is checked, so a null stock data or mouse event is passed straight
            // through to handlers.
            _zdata = zd;
            // The index is stored as given, with no check against the length of the stock data.
            _dataIndex = dataIndex;
            _stockPrice = stockPrice;
            _me = me;
        }

        /// <summary>
        /// 株価データを取得
        /// </summary>
        public IDratanorStockData ZData {
            // Stays the same object for the life of the event data, since there is no setter.
            get { return _zdata; }
        }

        /// <summary>
        /// データのインデックスを取得
        /// </summary>
        public int DataIndex {
            // Handlers must check this index themselves before using it to read the stock data.
            get { return _dataIndex; }
        }

        /// <summary>
        /// 価格を取得
        /// </summary>
        public double StockPrice {
            // The price is fixed when the event data is created and cannot be changed afterwards.
            get { return _stockPrice; }
        }

        /// <summary>
        /// マウスイベントデータを取得
        /// </summary>
        public MouseEventArgs MouseEventArg {
            // This is the original mouse event, so handlers can read the button and the position
            // from it.
            get { return _me; }
        }
    }
}
