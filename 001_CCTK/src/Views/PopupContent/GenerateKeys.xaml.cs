using ControlLibrary.Controls.Dialog;
using Torritix.CCTK.BusinessLogic;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml;

namespace CCTK.Views.PopupContent
{
	public class GenerateKeys : UserControl, INotifyPropertyChanged, IComponentConnector
	{
		private DialogBox _dialogBox;

		internal Torritix.Clarity.Controls.Torritix_Button ImportCertificateButton;

		internal Torritix.Clarity.Controls.Torritix_Button ImportPvtKeyButton;

		internal PasswordBox PrivateKeyPass;

		internal Torritix.Clarity.Controls.Torritix_Button ImportPubKeyButton;

		internal Torritix.Clarity.Controls.Torritix_Button ImportCertificateComButton;

		internal Torritix.Clarity.Controls.Torritix_Button ImportPvtKeyComButton;

		internal PasswordBox PrivateKeyPassCom;

		internal Torritix.Clarity.Controls.Torritix_Button ImportPubKeyComButton;

		internal Torritix.Clarity.Controls.Torritix_Button uiSaveButton;

		internal Torritix.Clarity.Controls.Torritix_Button uiCancelButton;

		private bool _contentLoaded;

		private static string _provcert;

		private static string _provpvtkey;

		private static string _provpvtkeypass;

		private static string _provpubkey;

		private static string _comcert;

		private static string _compvtkey;

		private static string _compvtkeypass;

		private static string _compubkey;

		private static string abikeysxml;

		public event PropertyChangedEventHandler PropertyChanged;

		public string provcert
		{
			get
			{
				return _provcert;
			}
			set
			{
				if (_provcert != value)
				{
					_provcert = value;
				}
			}
		}

		public string provpvtkey
		{
			get
			{
				return _provpvtkey;
			}
			set
			{
				if (_provpvtkey != value)
				{
					_provpvtkey = value;
				}
			}
		}

		public string provpvtkeypass
		{
			get
			{
				return PrivateKeyPass.Password;
			}
			set
			{
				if (PrivateKeyPass.Password != value)
				{
					PrivateKeyPass.Password = value;
				}
			}
		}

		public string provpubkey
		{
			get
			{
				return _provpubkey;
			}
			set
			{
				if (_provpubkey != value)
				{
					_provpubkey = value;
				}
			}
		}

		public string comcert
		{
			get
			{
				return _comcert;
			}
			set
			{
				if (_comcert != value)
				{
					_comcert = value;
				}
			}
		}

		public string compvtkey
		{
			get
			{
				return _compvtkey;
			}
			set
			{
				if (_compvtkey != value)
				{
					_compvtkey = value;
				}
			}
		}

		public string compvtkeypass
		{
			get
			{
				return PrivateKeyPassCom.Password;
			}
			set
			{
				if (PrivateKeyPassCom.Password != value)
				{
					PrivateKeyPassCom.Password = value;
				}
			}
		}

		public string compubkey
		{
			get
			{
				return _compubkey;
			}
			set
			{
				if (_compubkey != value)
				{
					_compubkey = value;
				}
			}
		}

		static GenerateKeys()
		{
			_provcert = string.Empty;
			_provpvtkey = string.Empty;
			_provpvtkeypass = string.Empty;
			_provpubkey = string.Empty;
			_comcert = string.Empty;
			_compvtkey = string.Empty;
			_compvtkeypass = string.Empty;
			_compubkey = string.Empty;
			abikeysxml = "ABIKeys.xml";
		}

		private void ImportCertificate(object sender, RoutedEventArgs e)
		{
			try
			{
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
				openFileDialog.DefaultExt = ".pem";
				openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
				if (openFileDialog.ShowDialog().GetValueOrDefault())
				{
					string value = File.ReadAllText(openFileDialog.FileName);
					provcert = value;
				}
			}
			catch (Exception)
			{
				string firstMessageId = "L_CertificateError";
				App.Instance.ShowWindowAlert(firstMessageId, MessageBoxButton.OK, MessageBoxImage.Hand, 0);
			}
		}

		private void ImportPvtKey(object sender, RoutedEventArgs e)
		{
			try
			{
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
				openFileDialog.DefaultExt = ".pem";
				openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
				if (openFileDialog.ShowDialog().GetValueOrDefault())
				{
					string value = File.ReadAllText(openFileDialog.FileName);
					provpvtkey = value;
				}
			}
			catch (Exception)
			{
				string firstMessageId = "L_CertificateError";
				App.Instance.ShowWindowAlert(firstMessageId, MessageBoxButton.OK, MessageBoxImage.Hand, 0);
			}
		}

		private void ImportPubKey(object sender, RoutedEventArgs e)
		{
			try
			{
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
				openFileDialog.DefaultExt = ".pem";
				openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
				if (openFileDialog.ShowDialog().GetValueOrDefault())
				{
					string value = File.ReadAllText(openFileDialog.FileName);
					provpubkey = value;
				}
			}
			catch (Exception)
			{
				string firstMessageId = "L_CertificateError";
				App.Instance.ShowWindowAlert(firstMessageId, MessageBoxButton.OK, MessageBoxImage.Hand, 0);
			}
		}

		private void ImportCertificateCom(object sender, RoutedEventArgs e)
		{
			try
			{
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
				openFileDialog.DefaultExt = ".pem";
				openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
				if (openFileDialog.ShowDialog().GetValueOrDefault())
				{
					string value = File.ReadAllText(openFileDialog.FileName);
					comcert = value;
				}
			}
			catch (Exception)
			{
				string firstMessageId = "L_CertificateError";
				App.Instance.ShowWindowAlert(firstMessageId, MessageBoxButton.OK, MessageBoxImage.Hand, 0);
			}
		}

		private void ImportPvtKeyCom(object sender, RoutedEventArgs e)
		{
			try
			{
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
				openFileDialog.DefaultExt = ".pem";
				openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
				if (openFileDialog.ShowDialog().GetValueOrDefault())
				{
					string value = File.ReadAllText(openFileDialog.FileName);
					compvtkey = value;
				}
			}
			catch (Exception)
			{
				string firstMessageId = "L_CertificateError";
				App.Instance.ShowWindowAlert(firstMessageId, MessageBoxButton.OK, MessageBoxImage.Hand, 0);
			}
		}

		private void ImportPubKeyCom(object sender, RoutedEventArgs e)
		{
			try
			{
				Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
				openFileDialog.DefaultExt = ".pem";
				openFileDialog.Filter = "Certificate Files (*.pem)|*.pem";
				if (openFileDialog.ShowDialog().GetValueOrDefault())
				{
					string value = File.ReadAllText(openFileDialog.FileName);
					compubkey = value;
				}
			}
			catch (Exception)
			{
				string firstMessageId = "L_CertificateError";
				App.Instance.ShowWindowAlert(firstMessageId, MessageBoxButton.OK, MessageBoxImage.Hand, 0);
			}
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			UTF8Encoding encoding = new UTF8Encoding(false);
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Indent = true,
				Encoding = encoding
			};
			using (XmlWriter xmlWriter = XmlWriter.Create(Path.Combine(CCCTKOperations.UserDataPath, abikeysxml), settings))
			{
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteStartElement("ABI");
				xmlWriter.WriteStartElement("ABI_Keys");
				xmlWriter.WriteStartElement("Provisioning_Key");
				xmlWriter.WriteElementString("Private", Protect(provpvtkey));
				xmlWriter.WriteElementString("PrivatePass", Protect(provpvtkeypass));
				xmlWriter.WriteElementString("Public", provpubkey);
				xmlWriter.WriteElementString("Certificate", provcert);
				xmlWriter.WriteFullEndElement();
				xmlWriter.WriteStartElement("Command_Key1");
				xmlWriter.WriteElementString("Private", Protect(compvtkey));
				xmlWriter.WriteElementString("PrivatePass", Protect(compvtkeypass));
				xmlWriter.WriteElementString("Public", compubkey);
				xmlWriter.WriteElementString("Certificate", comcert);
				xmlWriter.WriteFullEndElement();
				xmlWriter.WriteFullEndElement();
				xmlWriter.WriteFullEndElement();
				xmlWriter.WriteEndDocument();
				xmlWriter.Flush();
			}
			_dialogBox.DialogResult = true;
			_dialogBox.Close();
		}

		/// <summary>
		/// A private key or its password as Base64 of DPAPI data for the current user, so the key
		/// file holds neither in plain text.
		/// </summary>
		private static string Protect(string value)
		{
			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value ?? string.Empty), null, DataProtectionScope.CurrentUser));
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			_dialogBox.DialogResult = false;
			_dialogBox.Close();
		}

		public GenerateKeys(DialogBox dialogBox)
		{
			InitializeComponent();
			_dialogBox = dialogBox;
			_dialogBox.MainContent = this;
		}

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (!_contentLoaded)
			{
				_contentLoaded = true;
				Uri resourceLocator = new Uri("/cctkgui;component/newviews/generatekeys.xaml", UriKind.Relative);
				Application.LoadComponent(this, resourceLocator);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					ImportCertificateButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					ImportCertificateButton.Click += ImportCertificate;
					break;
				case 2:
					ImportPvtKeyButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					ImportPvtKeyButton.Click += ImportPvtKey;
					break;
				case 3:
					PrivateKeyPass = (PasswordBox)target;
					break;
				case 4:
					ImportPubKeyButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					ImportPubKeyButton.Click += ImportPubKey;
					break;
				case 5:
					ImportCertificateComButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					ImportCertificateComButton.Click += ImportCertificateCom;
					break;
				case 6:
					ImportPvtKeyComButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					ImportPvtKeyComButton.Click += ImportPvtKeyCom;
					break;
				case 7:
					PrivateKeyPassCom = (PasswordBox)target;
					break;
				case 8:
					ImportPubKeyComButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					ImportPubKeyComButton.Click += ImportPubKeyCom;
					break;
				case 9:
					uiSaveButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					uiSaveButton.Click += OnExportClick;
					break;
				case 10:
					uiCancelButton = (Torritix.Clarity.Controls.Torritix_Button)target;
					uiCancelButton.Click += OnOkClick;
					break;
				default:
					_contentLoaded = true;
					break;
			}
		}
	}
}
