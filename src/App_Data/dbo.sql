-- The database of the site: its tables and reference rows. Run as MariaDB's root: mysql < dbo.sql
drop database if exists dbo;
create database dbo character set utf8mb4;
create or replace user pos@localhost identified by 'pos';
grant all on dbo.* to pos@localhost;
use dbo;

create table POS_storedat (NO_STORE varchar(10) primary key, NM_STORE varchar(50));
create table POS_ecrdat (MsgId varchar(36) primary key, ECR_NO varchar(10), ECR_OPER varchar(20), ECR_FLOOR varchar(10),
  ECR_MEMO varchar(100), ECR_VER varchar(20), ECR_IP varchar(20), ECR_PW smallint, VNDRNO varchar(10), VNDRNAME varchar(50),
  VNDRNO_SUB varchar(10), SUBNAME varchar(50), COMCODE varchar(20), SERVICEHOST varchar(50), LOGIN_DT datetime,
  LOGOUT_DT datetime, CREATE_ID varchar(50), CREATE_DT datetime);
create table SYS_passwdoper (ID smallint primary key, NAME varchar(20));
create table SYS_vndrdat (VNDRNO varchar(10) primary key, VNDRNAME varchar(50));
create table POS_foodfoundation (MsgId varchar(36) primary key, ECR_NO varchar(10), YN_TABLENUM char(1), YN_BUYTYPE char(1),
  YN_PRN char(1), PRNPAGES int);
create table SYS_YNflag (YN char(1) primary key, NAME varchar(4));
create table SYS_user (USER_ID varchar(20) primary key, USER_NAME varchar(50), NO_STORE varchar(10));
create table SYS_usermenu (USER_ID varchar(20), MENU_ID varchar(50));
create table SYS_statusrecord (MENU_ID varchar(50), MESG text, CREATE_DT datetime);
create table POS_key (NO_STORE varchar(10), ECR_NO varchar(10), POSKEY varchar(36), CREATE_ID varchar(50), CREATE_DT datetime);

insert into POS_storedat values ('001', '台北店'), ('002', '台中店');
insert into SYS_passwdoper values (1, '輸入密碼'), (2, '刷卡'), (3, '免密碼');
insert into SYS_vndrdat values ('V01', '美味小吃'), ('V02', '名品專櫃');
insert into SYS_YNflag values ('Y', '是'), ('N', '否');
insert into POS_ecrdat (MsgId, ECR_NO, ECR_OPER, ECR_FLOOR, ECR_MEMO, ECR_PW, VNDRNO, CREATE_ID, CREATE_DT) values
  ('E1', '01', '公共台', '001', '一樓', 1, '', 'admin', now()),
  ('E2', '02', '美食餐廳', '001', '美食街', 2, 'V01', 'admin', now()),
  ('E3', '11', '公共台', '002', '', 3, '', 'admin', now()),
  ('E4', '12', '專櫃自收銀', '002', '', 1, 'V02', 'admin', now());
insert into POS_foodfoundation values ('F1', '02', 'Y', 'N', 'Y', 1), ('F2', '02', 'N', 'Y', 'N', 2);
insert into SYS_user values ('admin', '系統管理員', ''), ('taipei', '台北店長', '001'), ('guest', '訪客', '');
insert into SYS_usermenu values ('admin', 'ECR_PosNoSetup'), ('taipei', 'ECR_PosNoSetup');
