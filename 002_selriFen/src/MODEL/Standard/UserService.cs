/*
 * Gives callers the current user's profile and admin flag by delegating to the facades of an
 * injected service facade. Unity calls Inject after construction, and Inject stores the facades
 * that both public methods read. If Inject has not run yet, those fields are still null.
 */
using IBardClient.WPF_Model;
using selriFen.WPF_Model.Services;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;
using JalraNia.HighLevelLogic;
using System.Collections.Concurrent;
using Unity;
using ServiceClientCommon;

namespace selriFen.MODEL.Standard
{
    public class UserService : ServiceBase
    {
        #region Properties

        /// <summary>
        /// User queries' facade.
        /// </summary>
		private IUserQueriesFacade _userQueriesFacade;

        /// <summary>
        /// User actions' facade.
        /// </summary>
        private IUserActionsFacade _userActionsFacade;

        private IServiceFacade _serviceFacade;

        private LoginService _loginService;
        #endregion


        #region Constructors (1)

        /// <summary>
        /// Unity calls this after construction because of the InjectionMethod attribute, so it must
        /// have run before GetUserProfile or IsAdmin is used.
        /// </summary>
        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade, LoginService loginService)
        {
            _serviceFacade = serviceFacade;
            // The facades are read once and cached here, so GetUserProfile keeps using the actions
            // facade captured at injection time.
            _userQueriesFacade = serviceFacade.UserQueriesFacade;
            _userActionsFacade = serviceFacade.UserActionsFacade;
            
            _loginService = loginService;
        }

        #endregion


        #region Methods (1)

        public IUserProfile GetUserProfile()
        {
            return _userActionsFacade.GetUserProfile();
        }

        public bool IsAdmin()
        {
            // Unlike GetUserProfile, this reads the actions facade through _serviceFacade on every
            // call and fetches the log-on information each time.
            return _serviceFacade.UserActionsFacade.GetLogOnReturnInformation().IsAdmin;
        }
        #endregion
    }
}
