using System;
using System.Windows;
using System.Diagnostics;
using BrineNix.ToolBox.Common;
using System.IO;
namespace App.Desktop {
	public sealed class LauncherApp: System.Windows.Application {
		private bool contentLoaded;
		private MainWindow mainWindow = null;

		public LauncherApp() {
			Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(OnDispatcherUnhandledException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
		}

		private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
			e.Handled = true;
			ErrorLogger.GetInstance().LogException(e.Exception);
		}

		private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
			ErrorLogger.GetInstance().WriteLog(e.ExceptionObject.ToString());
		}

		protected override void OnStartup(StartupEventArgs e) {
			base.OnStartup(e);
			if (!File.Exists(AppState.dataDirectory)) {
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372284), StringLookup.Get(1092372303), AppState.dataDirectory);
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372315), StringLookup.Get(1092372332), AppState.dataDirectory);
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372347), StringLookup.Get(1092372362), AppState.dataDirectory);
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372378), StringLookup.Get(1092372332), AppState.dataDirectory);
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372396), StringLookup.Get(1092372332), AppState.dataDirectory);
			}

			String theme = IniFileHelper.ReadFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372284), AppState.dataDirectory);
			if (theme == String.Empty) {
				theme = StringLookup.Get(1092372303);
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372284), StringLookup.Get(1092372303), AppState.dataDirectory);
			}

			if (theme != StringLookup.Get(1092372303)) {
				ThemeManager.SetTheme(PlugInEnvironment.MayaId);
			} else {
				ThemeManager.SetTheme(StringLookup.Get(1092372421));
			}

			Process current = Process.GetCurrentProcess();
			if (Process.GetProcessesByName(current.ProcessName).Length > 1) {
				MessageBoxResult result = MessageBox.Show(FindResource(StringLookup.Get(1092372459)).ToString(), StringLookup.Get(1092372477), MessageBoxButton.YesNo);
				if (result == MessageBoxResult.Yes) {
					Process[] processes = Process.GetProcessesByName(current.ProcessName);
					for (int index = 0; index < processes.Length; index++) {
						Process other = processes[index];
						try {
							if (current.Id != other.Id) {
								other.Kill();
							}
						} catch (Exception exception) {
							MessageBox.Show(FindResource(StringLookup.Get(1092371983)).ToString(), StringLookup.Get(1092371997));
							ErrorLogger.GetInstance().LogException(exception);
							Shutdown();
							return;
						}
					}
				} else {
					Shutdown();
					return;
				}
			}

			try {
				mainWindow = new MainWindow();
				mainWindow.Hide();
				String version = String.Empty;
				if (UpdateLauncher.InvokeHostCheck(out version)) {
					if (!UpdateLauncher.HasLaunched) {
						DispatchHelper.ShowMessage(MessageKind.Question, FindResource(StringLookup.Get(1092372009)).ToString() + version + FindResource(StringLookup.Get(1092372025)).ToString(), null);
						if (DispatchHelper.Confirmed) {
							UpdateLauncher.RelaunchApplication();
						} else {
							ShowStartWindow();
						}
					} else {
						UpdateLauncher.RelaunchApplication();
					}
				} else {
					ShowStartWindow();
				}
			} catch (Exception exception) {
				DispatchHelper.ShowMessage(MessageKind.Error, FindResource(StringLookup.Get(1092372040)).ToString(), StringLookup.Get(1092372060));
				ErrorLogger.GetInstance().LogException(exception);
				Shutdown();
			}
		}

		private void ShowStartWindow() {
			Boolean showCarousel = BrineNix.ToolBox.Common.StringExtention.ToBool(IniFileHelper.ReadFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372315), AppState.dataDirectory));
			CarouselWindow carousel;
			if (showCarousel) {
				carousel = new CarouselWindow();
				carousel.Activate();
				carousel.Closed += new EventHandler(OnCarouselClosed);
				carousel.ShowDialog();
			} else {
				ShowMainWindow();
			}
		}

		private void OnCarouselClosed(object sender, EventArgs e) {
			DispatchHelper.ShowMessage(MessageKind.Confirm, FindResource(StringLookup.Get(1092372068)).ToString(), null);
			if (!DispatchHelper.Confirmed) {
				IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092372315), StringLookup.Get(1092372088), AppState.dataDirectory);
			}

			ShowMainWindow();
		}

		private void ShowMainWindow() {
			mainWindow.Topmost = true;
			mainWindow.ShowActivated = true;
			mainWindow.Show();
			mainWindow.Activate();
			mainWindow.Focus();
		}

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {
			if (!this.contentLoaded) {
				this.contentLoaded = true;
				Uri resourceLocator = new Uri(StringLookup.Get(1092372100), UriKind.Relative);
				LoadComponent(this, resourceLocator);
			}
		}

		[System.STAThreadAttribute()]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public static void Main() {
			LauncherApp app = new LauncherApp();
			app.InitializeComponent();
			app.Run();
		}
	}
}
