/*
 * Chart data access by indicator id, asynchronous candle loading by instrument and interval, and
 * data source lifecycle. The synchronous getters report failure through a getCandlesErrors out
 * parameter. The asynchronous loads hand their result to a callback instead of returning it.
 */
using QuikLuaConnector.DataStructures;
using System;
using System.Threading;

namespace QuikLuaConnector
{
    public interface IChartFunctions
    {
        int getLinesCount(string indicator_id);
        int getNumCandles(string indicator_id);
        IndicatorValue[] getIndicatorValues(string indicator_id, Int32 count, bool doesExistOnly, out getCandlesErrors error);
        IndicatorValue[] getIndicatorValues(string indicator_id, DateTime from, DateTime to, out getCandlesErrors error);
        CandleInfo[] getPriceCandles(string indicator_id, Int32 count, bool doesExistOnly, out getCandlesErrors error);
        CandleInfo[] getPriceCandles(string indicator_id, DateTime from, DateTime to, out getCandlesErrors error);
        void getCandlesAsync(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<CandleInfo[]> callback);
        /// <summary>
        /// This overload adds a CancellationToken and a progress callback that receives an int.
        /// </summary>
        void getCandlesAsync(string class_code, string sec_code, DateTime from, DateTime to, CandleInterval interval, Action<CandleInfo[]> callback, CancellationToken cToken, Action<int> progress);
        /// <summary>
        /// Returns a DataSourceInfo that the ready, subscribe, unsubscribe, read and close members
        /// then take. Failure text comes back through error.
        /// </summary>
        DataSourceInfo CreateDataSource(string class_code, string sec_code, CandleInterval interval, ParamName? param, out string error);
        bool DataSourceIsReady(DataSourceInfo ds);
        bool CloseDataSource(DataSourceInfo ds);
        bool CloseDataSource(string class_code, string sec_code);
        bool SubscribeOnDataSource(DataSourceInfo ds);
        bool UnSubscribeOnDataSource(DataSourceInfo ds);
        bool UnSubscribeOnDataSource(string class_code, string sec_code);
        string ReadDataSourceTVJson(DataSourceInfo ds, long from, long to, int countback, bool first_data_request);
    }

    /// <summary>
    /// Success is 0, and the other members count up from 1 in declared order, so UnknownError is 1
    /// and GetCandlesIsNull is 4. Reordering them changes those numbers.
    /// </summary>
    public enum getCandlesErrors
    {
        Success = 0,
        UnknownError,
        UnknownIndicatorId,
        IndicatorIsEmpty,
        GetCandlesIsNull
    }
}
