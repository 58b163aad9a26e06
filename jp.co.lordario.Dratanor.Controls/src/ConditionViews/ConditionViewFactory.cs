/*
 * Builds the view control for one analysis condition. Both constructors end with a
 * ConditionTextXmlReader. One reads a whole UTF-8 text file and parses its content; the other
 * keeps a reader it is given. Create reads the condition's text through that reader, then picks a
 * view class by the condition's Type and by whether the mode is PreMain. It casts the condition to
 * the concrete class that view needs and builds the view on the given container. Types without a
 * branch give null.
 */
using System;
using System.Windows.Forms;
using jp.co.lordario.Dratanor.Analysis;
using jp.co.lordario.Dratanor.Controls.ConditionViews.Views;

namespace jp.co.lordario.Dratanor.Controls.ConditionViews
{
    /// <summary>
    /// 条件コントロールを作成する機能を提供します。
    /// </summary>
    public class ConditionViewFactory
    {
        /// <summary>
        /// 文章に関する機能を実装したオブジェクト
        /// </summary>
        private ConditionTextXmlReader _txtReader;

        /// <summary>
        /// 指定した文章の工程ファイルを使用する
        /// このクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="textFileName">
        /// 文章の工程管理ファイルの名前
        /// </param>
        /// <exception cref="System.ArgumentNullException">textFileNameにnullが指定されました。</exception>
        public ConditionViewFactory(string textFileName)
        {
            // Checked before any file access, so a null name fails with ArgumentNullException and
            // not with an exception from StreamReader.
            if (textFileName == null)
            {
                throw new ArgumentNullException("textFileName");
            }

            // The whole file is read as UTF-8 into one string, and the using block closes the
            // stream before the parsed reader is kept. A missing or unreadable file throws here,
            // and no instance is created.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(textFileName, System.Text.Encoding.UTF8))
            {
                _txtReader = new ConditionTextXmlReader(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// 指定したテキスト文章オブジェクトを使用してこのクラスのインスタンスを初期化します
        /// </summary>
        /// <param name="textReader">テキスト文章オブジェクト</param>
        /// <exception cref="System.ArgumentNullException">textReaderの値がnullです。</exception>
        public ConditionViewFactory(ConditionTextXmlReader textReader)
        {
            // The supplied reader is kept by reference, so it is shared with the caller and with
            // anything else built from it.
            if (textReader == null)
            {
                throw new ArgumentNullException("textReader");
            }

            this._txtReader = textReader;
        }

        /// <summary>
        /// 指定した値に対応するコントロールを作成して返却します。
        /// </summary>
        /// <param name="container">作成するコントロールを含むコンテナコントロール</param>
        /// <param name="condition">
        /// 作成するコントロールに表示する解析条件
        /// </param>
        /// <param name="mode">表示モード。</param>
        /// <returns>
        /// conditionに条件オブジェクトが指定されていた場合はそれに対応する条件コントロール。
        /// 現在出力設定がないオブジェクトが指定された場合はnull。
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// conditionにnullが指定された場合。
        /// </exception>
        public ConditionViewBase Create(Control container, IAnalysisCondition condition, ConditionViewMode mode)
        {
            // condition is checked before container, so when both are null the exception names
            // condition.
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            ConditionViewBase view = null;

            // The text is read on every call, even for types that match no branch below and end up
            // returning null.
            ConditionText txt = _txtReader.Read(condition.Type);

            // Each branch chooses between two views: PreMain gets the first view, and every other
            // ConditionViewMode value gets the branch's second view.
            if (condition.Type == EnumAnalysisType.ActiveBuy)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    // The cast throws InvalidCastException when the object's runtime class does
                    // not match its Type, e.g. a condition that reports ActiveBuy but is not an
                    // ActiveBuyCondition.
                    view = new ActiveBuyPreMainView(container, txt, (ActiveBuyCondition)condition);
                }
                else
                {
                    view = new ActiveBuyUnqualifiedView(container, txt, (ActiveBuyCondition)condition);
                }

            }
            else if (condition.Type == EnumAnalysisType.DefectBuy)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new DefectBuyView(container, txt, (DefectBuyCondition)condition);
                }
                else
                {
                    view = new DefectBuyUnqualifiedView(container, txt, (DefectBuyCondition)condition);
                }
            }
            else if (condition.Type == EnumAnalysisType.ReverseBuy)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new ReverseBuyPreMainView(container, txt, (ReverseBuyCondition)condition);
                }
                else
                {
                    view = new ReverseBuyUnqualifiedView(container, txt, (ReverseBuyCondition)condition);
                }
            }
            else if (condition.Type == EnumAnalysisType.SuddenRiseBuy)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new SuddenRiseBuyPreMainView(container, txt, (SuddenRiseBuyCondition)condition);
                }
                else
                {
                    view = new SuddenRiseBuyUnqualifiedView(container, txt, (SuddenRiseBuyCondition)condition);
                }
            }
            else if (condition.Type == EnumAnalysisType.BalanceBuy)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new BalanceBuy1PreMainView(container, txt, (BalanceBuyCondition)condition);
                }
                else
                {
                    view = new BalanceBuy1UnqualifiedView(container, txt, (BalanceBuyCondition)condition);
                }
            }
            else if (condition.Type == EnumAnalysisType.BalanceBuy2)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    // BalanceBuy2 is paired with BalanceBuyConditionMid, not with the
                    // BalanceBuyCondition class that BalanceBuy uses.
                    view = new BalanceBuy2PreMainView(container, txt, (BalanceBuyConditionMid)condition);
                }
                else
                {
                    view = new BalanceBuy2UnqualifiedView(container, txt, (BalanceBuyConditionMid)condition);
                }
            }
            else if (condition.Type == EnumAnalysisType.Unqualified)
            {
                // Unqualified is the only type whose non-PreMain view gets the condition uncast
                // and an explicit ConditionViewMode.Unqualified, whatever mode was passed in.
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new UnqualifiedView(container, txt, (UnqualifiedCondition)condition);
                }
                else
                {
                    view = new NotExitView(container, txt, condition, ConditionViewMode.Unqualified);
                }

            }
            else if(condition.Type == EnumAnalysisType.SuddenFallSel)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new SuddenFallSelPreMainView(container, txt, (SuddenFallSelCondition)condition);
                }
                else
                {
                    view = new SuddenFallSelUnqualifiednView(container, txt, (SuddenFallSelCondition)condition);
                }
            }
            else if(condition.Type == EnumAnalysisType.DefectSel)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new DefectSelPreMainView(container, txt, (DefectSelCondition)condition);
                }
                else
                {
                    view = new DefectSelUnqualifiedView(container, txt, (DefectSelCondition)condition);
                }
            }
            else if (condition.Type == EnumAnalysisType.ReverseSel)
            {
                if (mode == ConditionViewMode.PreMain)
                {
                    view = new ReverseSelPreMainView(container, txt, (ReverseSelCondition)condition);
                }
                else
                {
                    view = new ReverseSelUnqualifiedView(container, txt, (ReverseSelCondition)condition);
                }
            }
            // Null here means the Type matched none of the ten branches, so callers must check for
            // it.
            return view;
        }
    }
}
