/*
 * Receives UnionSDK callbacks as JSON strings and reacts by callback type and status code.
 * UnionSDKCallBack parses the string with LitJson, reads the type, code, message and data fields,
 * shows them in guiText and logs the raw string. Codes that UnionSDKStatusCode marks as global
 * (not initialized, not logged in, unsupported) end handling early. Other callbacks are matched by
 * type against UnionSDKConstants and then by code against UnionSDKStatusCode.
 */
using System;
using UnityEngine;

using LitJson;

/** UnionSDK 回调方法 */
public class UnionSDKCallBackClz:MonoBehaviour
{
	/// <summary>
	/// Display target for each callback's four fields; it must be assigned before the first
	/// callback, since UnionSDKCallBack writes to it unconditionally.
	/// </summary>
	public GUIText guiText;
	
	/*SDK回调和主程交互*/
	public void UnionSDKCallBack(string jsonstr)
	{
		// The string must be a JSON object holding type, code, message and data. Type, message and
		// data are read as strings and code as an int, so a value of another JSON type fails its
		// cast.
		JsonData jsonObj = JsonMapper.ToObject(jsonstr);
		String type = (String)jsonObj["type"];
		int code = (int)jsonObj["code"];
		String message = (String)jsonObj["message"];
		String data = (String)jsonObj["data"];
		
		// Built from the JsonData entries rather than the locals, with one labelled line per field
		// separated by CRLF.
		guiText.text = "回调类型: "+jsonObj["type"]+"\r\n回调CODE: "+jsonObj["code"]+"\r\n回调信息: "+jsonObj["message"]+"\r\n回调数据: "+jsonObj["data"]+"\r\n";
		
		// Logged only after parsing and display succeed, so a string that fails to parse never
		// reaches the log.
		Debug.Log("UnionSDK_CallBack - UnionSDKCallBack message: jsonstr="+jsonstr);
		
		/**
		 * 全局code处理
		 * UnionSDKStatusCode.NO_INIT					SDK未正确初始化，一般是在Main以及登陆界面里重新init
		 * UnionSDKStatusCode.NO_LOGIN					SDK未登陆，调用支付时如果出现此内容，重新登陆即可
		 * UnionSDKStatusCode.NONSUPPORT					SDK不支持此功能，指某些渠道下的函数调用无效
		 */
		if(code == UnionSDKStatusCode.NO_INIT)return;
		// These checks run before any type is matched. For example, a PAYMENT callback carrying
		// code 100011 (NO_LOGIN) returns here and never reaches the PAYMENT branch.
		if(code == UnionSDKStatusCode.NO_LOGIN)return;
		// NONSUPPORT (100001) is treated the same way for every type.
		if(code == UnionSDKStatusCode.NONSUPPORT)return;
		
		/**
		 * type为INIT时可能出现的code处理：
		 * UnionSDKStatusCode.SUCCESS					SDK初始化成功，游戏此时可以直接调用login
		 * UnionSDKStatusCode.FAIL						SDK初始化失败，表示初始化过，或Application ID写错
		 */
		if(type == UnionSDKConstants.INIT)
		{
			//初始化成功
			if(code == UnionSDKStatusCode.SUCCESS)
			{
				 
			}
			//初始化失败
			else if(code == UnionSDKStatusCode.FAIL)
			{
				
				
			}
		}
		
		/**
		 * type为LOGIN时可能出现的code处理：
		 * UnionSDKStatusCode.SUCCESS					登陆成功
		 * UnionSDKStatusCode.FAIL						登陆失败，一般是账号密码错误
		 * UnionSDKStatusCode.CANCEL					登陆取消
		 */
		else if(type == UnionSDKConstants.LOGIN)
		{
			//登陆成功
			if(code == UnionSDKStatusCode.SUCCESS)
			{
				
			}
			//登陆失败
			else if(code == UnionSDKStatusCode.FAIL)
			{
				
				
			}
			//登陆取消
			else if(code == UnionSDKStatusCode.CANCEL)
			{
				
				
			}
		}
		
		/**
		 * type为SWITCH_ACCOUNT时可能出现的code处理：
		 * UnionSDKStatusCode.SWITCH_ACCOUNT_SUCCESS_TO_LOGIN	点击切换账号弹出提示窗后，点击确定响应的回调
		 * UnionSDKStatusCode.SWITCH_ACCOUNT_SUCCESS_AND_LOGIN	点击切换账号弹出提示窗后，点击确定响应的回调
		 * UnionSDKStatusCode.SUCCESS							检测到登出时响应的回调，此时需要游戏立即打回登录界面。此回调未成功登录的渠道无效，渠道需要在初始化定义号切换账号回调接口：initSDK()
		 */
		else if(type == UnionSDKConstants.SWITCH_ACCOUNT)
		{
			// 弹出登录界面做二次登录
			if(code == UnionSDKStatusCode.SWITCH_ACCOUNT_SUCCESS_TO_LOGIN)
			{
				
				
			}
			//直接登录成功
			else if(code == UnionSDKStatusCode.SWITCH_ACCOUNT_SUCCESS_AND_LOGIN)
			{
				
				
			}
			//检测到登出
			else if(code == UnionSDKStatusCode.SUCCESS)
			{
				
				
			}
		}
		
		/**
		 * type为PAYMENT时可能出现的code处理：
		 * UnionSDKStatusCode.SUCCESS					支付成功
		 * UnionSDKStatusCode.FAIL						支付失败（注意：支付失败不是指某一次订单交易的失败，而是指此次调用支付的交互过程失败，一般不会出现这个状态，如果收到这个状态说明此时玩家不能用此渠道支付。请使用其他渠道支付）
		 * UnionSDKStatusCode.PARAMS_ERROR				支付失败：用于请求下单的参数不对
		 * UnionSDKStatusCode.CANCEL					支付取消
		 */
		else if(type == UnionSDKConstants.PAYMENT)
		{
			//支付成功
			if(code == UnionSDKStatusCode.SUCCESS)
			{
				
			}
			//支付失败
			else if(code == UnionSDKStatusCode.FAIL )
			{
				/*****************************************************************************
				 	SDK 支付失败 回调处理，是指此次调用支付的交互过程失败，一般不会出现这个状态，如果收到这个状态说明此时玩家不能用此渠道支付。请使用其他渠道支付
				 *****************************************************************************/
				
			}
			//参数错误
			else if(code == UnionSDKStatusCode.PARAMS_ERROR)
			{
				
			}
			//支付取消
			else if(code == UnionSDKStatusCode.CANCEL )
			{
				/*****************************************************************************
				 	SDK 支付取消 回调处理，弹出调到支付界面后，提示玩家是否取消支付。点返回，会走此回调
				 *****************************************************************************/
				
			}
		}
		
		/**
		 * type为EXIT时可能出现的code处理：
		 * UnionSDKStatusCode.SUCCESS					游戏退出
		 * UnionSDKStatusCode.CANCEL					用户点击退出后，但选择取消，游戏不用做任何处理
		 */
		else if(type == UnionSDKConstants.EXIT)
		{
			//退出成功
			if(code == UnionSDKStatusCode.SUCCESS)
			{
			}
			//取消退出
			else if(code == UnionSDKStatusCode.CANCEL)
			{
				
				
			}
		}

		
		/**SDK支持防沉迷的渠道实现以下回调，仅是数据统计作用。移动类的购买道具支付渠道默认已经集成了防沉迷特性，不需要再次调用设置时间阶段等操作。目前已经支持防沉迷的渠道如下:360(手机300K以上SO应用）、爱游戏、UC、华为、乐逗、乐视、软云、应用汇、中兴、手龙、靠谱、联想*/
		/**
		 * type为ANTI_ADDICTION时可能出现的code处理：
		 * UnionSDKStatusCode.ANTI_ADDICTION_NO_DATA			没有查询到记录或过期
		 * UnionSDKStatusCode.ANTI_ADDICTION_UNDERAGE			未成年
		 * UnionSDKStatusCode.ANTI_ADDICTION_ADULT				非未成年，已经成年
		 */
		else if(type == UnionSDKConstants.ANTI_ADDICTION)
		{
			// 无记录
			if(code == UnionSDKStatusCode.ANTI_ADDICTION_NO_DATA)
			{
				
				
			}
			// 未成年
			else if(code == UnionSDKStatusCode.ANTI_ADDICTION_UNDERAGE)
			{
				
				
			}
			// 非未成年
			else if(code == UnionSDKStatusCode.ANTI_ADDICTION_ADULT)
			{
				
				
			}
		}
		
	}
	
	
}
