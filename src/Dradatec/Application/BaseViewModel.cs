/*
 * Holds two base types with empty or constant-only bodies: a generic base for list-page view
 * models, and a base for application services that exposes the shared success and error flags as
 * constants.
 */
namespace Dradatec.Application
{
    /// <summary>
    /// 一类实体的列表页视图模型的基类(各页的查询条件在派生类中)
    /// </summary>
    public abstract class BaseViewModel<TEntity>
    {
    }

    /// <summary>
    /// 应用服务的基类:操作成功、失败的标志
    /// </summary>
    public abstract class ApplicationService
    {
        protected const string Successfully = Util.Common.InfoResult.Successfully;

        protected const string Error = Util.Common.InfoResult.Error;
    }
}
