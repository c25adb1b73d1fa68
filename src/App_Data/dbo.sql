-- The site's database, its tables and reference rows: mysql < dbo.sql, as MariaDB's root.
drop database if exists dbo;
create database dbo;
create or replace user pos@localhost identified by 'pos';
grant all on dbo.* to pos@localhost;
use dbo;

create table POS_storedat (NO_STORE varchar(10) primary key, NM_STORE text);
create table POS_ecrdat (MsgId varchar(36) primary key, ECR_NO text, ECR_OPER text, ECR_FLOOR text, ECR_MEMO text,
  ECR_VER text, ECR_IP text, ECR_PW smallint, VNDRNO text, VNDRNAME text, VNDRNO_SUB text, SUBNAME text, COMCODE text,
  SERVICEHOST text, LOGIN_DT datetime, LOGOUT_DT datetime, CREATE_ID text, CREATE_DT datetime);
create table SYS_passwdoper (ID smallint primary key, NAME text);
create table SYS_vndrdat (VNDRNO varchar(10) primary key, VNDRNAME text);
create table POS_foodfoundation (MsgId varchar(36) primary key, ECR_NO text, YN_TABLENUM text, YN_BUYTYPE text, YN_PRN text,
  PRNPAGES int);
create table SYS_YNflag (YN char(1) primary key, NAME text);
create table SYS_user (USER_ID varchar(20) primary key, USER_NAME text, NO_STORE text);
create table SYS_usermenu (USER_ID text, MENU_ID text);
create table SYS_statusrecord (MENU_ID text, MESG text, CREATE_DT datetime);
create table POS_key (NO_STORE text, ECR_NO text, POSKEY text, CREATE_ID text, CREATE_DT datetime);

insert into POS_storedat values ('001', '台北店'), ('002', '台中店');
insert into SYS_passwdoper values (1, '輸入密碼'), (2, '刷卡'), (3, '免密碼');
insert into SYS_vndrdat values ('V01', '美味小吃'), ('V02', '名品專櫃');
insert into SYS_YNflag values ('Y', '是'), ('N', '否');
insert into POS_ecrdat (MsgId, ECR_NO, ECR_OPER, ECR_FLOOR, ECR_MEMO, ECR_PW, VNDRNO, CREATE_ID) values
  ('E1', '01', '公共台', '001', '一樓', 1, '', 'admin'), ('E2', '02', '美食餐廳', '001', '美食街', 2, 'V01', 'admin'),
  ('E3', '11', '公共台', '002', '', 3, '', 'admin'), ('E4', '12', '專櫃自收銀', '002', '', 1, 'V02', 'admin');
insert into POS_foodfoundation values ('F1', '02', 'Y', 'N', 'Y', 1), ('F2', '02', 'N', 'Y', 'N', 2);
insert into SYS_user values ('admin', '系統管理員', ''), ('taipei', '台北店長', '001'), ('guest', '訪客', '');
insert into SYS_usermenu values ('admin', 'ECR_PosNoSetup'), ('taipei', 'ECR_PosNoSetup');
