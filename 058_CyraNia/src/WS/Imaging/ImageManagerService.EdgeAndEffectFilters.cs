/*
 * Runs one of a group of image filters on a client's open document in response to a service
 * message, then returns the changed page to that client. Each handler reads MessageData from the
 * message body and takes the lock on the shared activeClients table. It looks up the caller's
 * session by CallingIdentifier and calls PrepareImageManager. It then runs the filter with
 * asynchronous work switched off around the call, and sends back the selected page and the page
 * count. A failure goes both to the client and to the log, each handler using its own error code.
 * An unknown caller, or a session with no image manager, gets no reply at all.
 */
using System;
using System.Drawing;
using System.ServiceModel;
using CyraNia.Imaging;
using CyraNia.Imaging.Contracts;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using System.IO.Pipes;
using System.ServiceModel.Activation;
namespace CyraNia.WS.Imaging
{
	public partial class ImageManagerService : IImageManagerService
	{
		#region missing implementations

		/// <summary>
		/// Applies random jitter with a strength taken from shortValue. The flow below is shared by
		/// every handler in this file. Only the filter call, the request fields it reads, whether
		/// the selection rectangle is used, and the error code differ between them.
		/// </summary>
		public void FilterRandomJitter(Message message)
		{
			// GetBody consumes the message body, which a WCF Message lets you read only once, so
			// messageData is the single working copy from here on. The call sits outside the try,
			// so a body that cannot be read as MessageData throws to the caller instead of being
			// reported to the client.
			MessageData messageData = message.GetBody<MessageData>();
			// The lock covers the lookup, the filter run and the reply. Any other code that locks
			// activeClients waits until this filter and its reply are done.
			lock (activeClients)
			{
				// A caller whose identifier is not registered gets no reply and no log entry; the
				// method just returns.
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					// The entry is taken with as, so it is used as an ICServiceClient that exposes
					// this caller's ImageManager and LocalClient.
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						// With no image manager on the session, the request is also dropped
						// without any reply.
						if (icc.ImageManager != null)
						{
							try
							{
								// PrepareImageManager runs first, so whatever it applies from
								// messageData is in place before asynchronous work is switched off
								// and the filter runs.
								PrepareImageManager(icc, messageData);
								// Asynchronous work is off only around the filter call and is
								// switched back on right after it returns, before the reply reads
								// the page.
								icc.ImageManager.EnableAsynchronousWork = false;

								// ss stays null when the message carries no rectangle, and in that
								// case null is what the filter receives.
								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									// Each rectangle value is cast to int, so a fractional X of
									// 10.7 becomes 10 and a width of 99.9 becomes 99. The
									// selection is built from that truncated origin and size.
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								// The cast to byte leaves values 0 to 255 unchanged. In an
								// unchecked context an integral value outside that range keeps
								// only its low eight bits, so 300 arrives as 44 and -1 as 255.
								// Every filter call in this file passes false as its last
								// argument.
								icc.ImageManager.FilterRandomJitter(messageData.SelectedPage, (byte)messageData.RequestValues.shortValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								// The incoming messageData is reused as the reply. It is marked as
								// a page change and carries the edited page, read back by
								// SelectedPage, along with the current page count.
								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								// ErrorStatus is set true on this success path, just before the
								// reply is sent.
								messageData.ErrorStatus = true;
								// The reply goes back to the same CallingIdentifier that made the
								// request, with the completed status text.
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// An exception from preparation, the filter or building the reply
								// means no completed reply is sent. Only e.Message goes to the
								// client's LocalClient, tagged SLImgEdit, and the same code, 720,
								// goes to the log so both records point to this handler.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_720, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_720, e.Message);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the moiré filter. The flow matches the jitter handler, except that the strength
		/// comes from DoubleValue and is passed on without any narrowing.
		/// </summary>
		public void FilterMoire(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;

					if (icc.ImageManager != null)
					{
						try
						{
							PrepareImageManager(icc, messageData);
							icc.ImageManager.EnableAsynchronousWork = false;

							ICImageSelection ss = null;
							if (messageData.SelectionRectangle != null)
							{
								Point rp = new Point((int)messageData.SelectionRectangle.X,
									(int)messageData.SelectionRectangle.Y);
								Size sz = new Size((int)messageData.SelectionRectangle.Width,
									(int)messageData.SelectionRectangle.Height);
								ss = new ICImageSelection(rp, sz);
							}

							// DoubleValue goes to the filter unchanged, followed by the optional
							// selection built above.
							icc.ImageManager.FilterMoire(messageData.SelectedPage, messageData.RequestValues.DoubleValue, ss, false);
							icc.ImageManager.EnableAsynchronousWork = true;

							messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
							messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
							messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
							messageData.ErrorStatus = true;
							SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
						}
						catch (Exception e)
						{
							// Failures in this handler are reported and logged under code 721.
							ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_721, e.Message, MessageData.ProductType.SLImgEdit);
							WriteLog(Resources.ErrorCode_721, e.Message);
						}
					}
				}
			}
		}

		/// <summary>
		/// Detects horizontal edges. This handler reads no numeric request field; only the page
		/// index and the optional selection reach the filter.
		/// </summary>
		public void FilterEdgeHorizontal(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								icc.ImageManager.FilterEdgeHorizontal(messageData.SelectedPage, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 722.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_722, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_722, e.Message);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The vertical counterpart of FilterEdgeHorizontal, with the same inputs: page index plus
		/// optional selection.
		/// </summary>
		public void FilterEdgeVertical(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								icc.ImageManager.FilterEdgeVertical(messageData.SelectedPage, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 723.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_723, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_723, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the Kirsh edge filter with a parameter from ByteValue. Unlike the handlers
		/// above, it never reads SelectionRectangle.
		/// </summary>
		public void FilterEdgeKirsh(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								// null is always passed as the selection, so a rectangle sent with
								// the request has no effect on this filter. ByteValue is cast to
								// byte before the call.
								icc.ImageManager.FilterEdgeKirsh(messageData.SelectedPage, (byte)messageData.RequestValues.ByteValue, null, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 724.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_724, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_724, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the Prewitt edge filter. Like the Kirsh handler it ignores SelectionRectangle,
		/// and here ByteValue is passed without a cast.
		/// </summary>
		public void FilterEdgePrewitt(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								// The selection argument is always null, so the whole call depends
								// only on the page index and ByteValue.
								icc.ImageManager.FilterEdgePrewitt(messageData.SelectedPage, messageData.RequestValues.ByteValue, null, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 731.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_731, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_731, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the Sobell edge filter. It has the same shape as the Prewitt handler: the
		/// selection is always null and ByteValue is the only request value read.
		/// </summary>
		public void FilterEdgeSobell(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								// Any SelectionRectangle in the message is ignored here as well.
								icc.ImageManager.FilterEdgeSobell(messageData.SelectedPage, messageData.RequestValues.ByteValue, null, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 732.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_732, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_732, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the edge homogeneity filter. This one goes back to building the optional
		/// selection and passes ByteValue with it.
		/// </summary>
		public void FilterEdgeHomogenity(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								// ByteValue is passed uncast, followed by the selection or null.
								icc.ImageManager.FilterEdgeHomogeneity(messageData.SelectedPage, messageData.RequestValues.ByteValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 733.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_733, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_733, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies character improvement with a parameter from ByteValue, honouring the optional
		/// selection rectangle.
		/// </summary>
		public void FilterCharImprovement(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								// The parameter and the selection reach the filter in the same
								// order as in the homogeneity handler.
								icc.ImageManager.FilterCharImprovement(messageData.SelectedPage, messageData.RequestValues.ByteValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 734.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_734, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_734, e.Message);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the edge difference filter. It takes the same inputs as FilterCharImprovement:
		/// ByteValue plus the optional selection.
		/// </summary>
		public void FilterEdgeDifference(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								icc.ImageManager.FilterEdgeDifference(messageData.SelectedPage, messageData.RequestValues.ByteValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 735.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_735, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_735, e.Message);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies edge enhancement, again with ByteValue and the optional selection.
		/// </summary>
		public void FilterEdgeEnhance(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								icc.ImageManager.FilterEdgeEnhance(messageData.SelectedPage, messageData.RequestValues.ByteValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 741.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_741, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_741, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies a swirl. It reads two request fields, DoubleValue and BooleanValue, and honours
		/// the optional selection.
		/// </summary>
		public void FilterSwirl(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								// DoubleValue comes first and BooleanValue second, both ahead of
								// the selection. A client has to set both fields on one request to
								// control this filter.
								icc.ImageManager.FilterSwirl(messageData.SelectedPage,
									messageData.RequestValues.DoubleValue,
									(bool)messageData.RequestValues.BooleanValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 742.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_742, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_742, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the sphere effect. BooleanValue is the only request value read, and it is passed
		/// along with the optional selection.
		/// </summary>
		public void FilterSphere(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								icc.ImageManager.FilterSphere(messageData.SelectedPage, messageData.RequestValues.BooleanValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 743.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_743, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_743, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies a time warp. It reads ByteValue and BooleanValue from the same request and
		/// honours the optional selection.
		/// </summary>
		public void FilterTimeWarp(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								// ByteValue comes before BooleanValue, and the selection or null
								// follows them.
								icc.ImageManager.FilterTimeWarp(messageData.SelectedPage,
									messageData.RequestValues.ByteValue, messageData.RequestValues.BooleanValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 744.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_744, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_744, e.Message);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Applies the water effect. It reads shortValue and BooleanValue and honours the optional
		/// selection.
		/// </summary>
		public void FilterWater(Message message)
		{
			MessageData messageData = message.GetBody<MessageData>();
			lock (activeClients)
			{
				if (activeClients.ContainsKey(messageData.SecurityValues.CallingIdentifier))
				{
					ICServiceClient icc = activeClients[messageData.SecurityValues.CallingIdentifier] as ICServiceClient;
					{
						if (icc.ImageManager != null)
						{
							try
							{
								PrepareImageManager(icc, messageData);
								icc.ImageManager.EnableAsynchronousWork = false;

								ICImageSelection ss = null;
								if (messageData.SelectionRectangle != null)
								{
									Point rp = new Point((int)messageData.SelectionRectangle.X,
										(int)messageData.SelectionRectangle.Y);
									Size sz = new Size((int)messageData.SelectionRectangle.Width,
										(int)messageData.SelectionRectangle.Height);
									ss = new ICImageSelection(rp, sz);
								}

								// Unlike the jitter handler, this one passes shortValue without
								// narrowing it to a byte, so the value is not truncated here.
								icc.ImageManager.FilterWater(messageData.SelectedPage,
									messageData.RequestValues.shortValue, (bool)messageData.RequestValues.BooleanValue, ss, false);
								icc.ImageManager.EnableAsynchronousWork = true;

								messageData.ImageEvent = MessageData.ImageEventType.PageChanged;
								messageData.ImagePage = icc.ImageManager.ICImage.ImagePages[messageData.SelectedPage];
								messageData.PageCount = icc.ImageManager.ICImage.ImagePages.Count;
								messageData.ErrorStatus = true;
								SendMessageToClient(messageData.SecurityValues.CallingIdentifier, messageData, Resources.Command_Info_Status_Completed);
							}
							catch (Exception e)
							{
								// Failures in this handler use code 745, and the same report and
								// log steps apply as in every other handler.
								ReportErrorToClient(icc.LocalClient, Resources.ErrorCode_745, e.Message, MessageData.ProductType.SLImgEdit);
								WriteLog(Resources.ErrorCode_745, e.Message);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
